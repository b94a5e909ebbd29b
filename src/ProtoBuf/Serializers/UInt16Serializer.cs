/*
 * Converts ushort members to and from the protobuf wire format for protobuf-net by delegating to
 * ProtoReader and ProtoWriter; Read ignores any existing value and returns the decoded number.
 */
using System;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal class UInt16Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(ushort);

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public virtual Type ExpectedType { get { return expectedType; } }

        public UInt16Serializer(ProtoBuf.Meta.TypeModel model) { }
        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16(); // value types can't be fully trusted; use the API
        }
        public virtual void Write(object value, ProtoWriter dest)
        {
            // The unboxing cast needs the boxed value to be exactly a ushort; a boxed int throws
            // InvalidCastException.
            ProtoWriter.WriteUInt16((ushort)value, dest);
        }
    }
}
