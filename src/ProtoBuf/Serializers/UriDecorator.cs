using System;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        private static readonly Type expectedType = typeof(Uri);
        public override Type ExpectedType { get { return expectedType; } }
        public override bool RequiresOldValue { get { return false; } }
        public override bool ReturnsValue { get { return true; } }

        public UriDecorator(ProtoBuf.Meta.TypeModel model, IProtoSerializer tail) : base(tail)
        {
        }
        public override void Write(object value, ProtoWriter dest)
        {
            // A Uri is stored as its AbsoluteUri string through the tail serializer. A relative
            // Uri has no AbsoluteUri and throws here.
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }
        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            // An empty stored string comes back as null rather than being parsed as a Uri.
            return s.Length == 0 ? null : new Uri(s);
        }
    }
}
