/*
 * Serializes ulong members for protobuf-net through ProtoReader and ProtoWriter; since
 * RequiresOldValue is false, Read ignores the incoming value and returns the decoded number.
 */
using System;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal sealed class UInt64Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(ulong);
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }

        public UInt64Serializer(ProtoBuf.Meta.TypeModel model) { }

        public Type ExpectedType { get { return expectedType; } }
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64(); // value types can't be fully trusted; use the API
        }
        public void Write(object value, ProtoWriter dest)
        {
            // Unboxing needs the boxed value to be exactly a ulong; a boxed long or int throws
            // InvalidCastException.
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
