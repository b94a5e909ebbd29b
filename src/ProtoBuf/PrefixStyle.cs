namespace ProtoBuf
{
    /// <summary>
    /// Indicates how a message is combined with its length when written to or read from a stream.
    /// This is required because protobuf itself is not self-terminating, so you cannot just stack
    /// messages on a stream. The default (for API compatibility) is Base128.
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// Technically "not a thing" - but this means that the message is not self-terminating and no length is
        /// recorded. This means that for a stream to be read, the reader must *know* how many bytes to consume -
        /// or another mechanism is used to signal the length in advance.
        /// </summary>
        None = 0,
        /// <summary>
        /// Base-128 variant encoding; this means that each byte uses 7 bits for data and one bit to indicate
        /// "end of data". This is the most suitable encoding to use for
        /// regular protobuf communication.
        /// </summary>
        Base128 = 1, // use VARINT encoding
        /// <summary>
        /// Little-endian 32-bit integer
        /// </summary>
        Fixed32 = 2, // 4 bytes - little-endian
        /// <summary>
        /// Big-endian 32-bit integer
        /// </summary>
        Fixed32BigEndian = 3 // 4 bytes - big-endian
    }
}
