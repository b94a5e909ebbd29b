/*
 * Serializes uint members for protobuf-net through ProtoReader and ProtoWriter; since
 * RequiresOldValue is false, Read never looks at the incoming value and just returns the decoded
 * number.
 */
using System;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal sealed class UInt32Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(uint);

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }

        public UInt32Serializer(ProtoBuf.Meta.TypeModel model) { }
        public Type ExpectedType { get { return expectedType; } }
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt32(); // value types can't be fully trusted; use the API
        }
        public void Write(object value, ProtoWriter dest)
        {
            // Unboxing needs the boxed value to be exactly a uint; any other boxed numeric type
            // throws InvalidCastException.
            ProtoWriter.WriteUInt32((uint)value, dest);
        }
    }
}
