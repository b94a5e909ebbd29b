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
            // An absolute Uri is stored as its AbsoluteUri string through the tail serializer; a
            // relative Uri, which has no AbsoluteUri, as its original string.
            Uri uri = (Uri)value;
            Tail.Write(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString, dest);
        }
        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            // An empty stored string comes back as null rather than being parsed as a Uri; a
            // relative string comes back as a relative Uri.
            return s.Length == 0 ? null : new Uri(s, UriKind.RelativeOrAbsolute);
        }
    }
}
