using System;

namespace ProtoBuf.Meta
{
    /// <summary>
    /// Event signature for converting between a Type and its string form
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
