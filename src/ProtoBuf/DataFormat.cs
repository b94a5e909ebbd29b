namespace ProtoBuf
{
    /// <summary>
    /// Indicates the encoding used for a particular value, 
    /// used to determine how to treat "group" data, but
    /// may also be used by some serializers for other purposes.
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// The default encoding for the data type
        /// </summary>
        Default = 0,
        /// <summary>
        /// Signed 32-bit integer, zigzag variant
        /// </summary>
        ZigZag = 1,
        /// <summary>
        /// Integer, twos-complement variant
        /// </summary>
        TwosComplement = 2,
        /// <summary>
        /// Integer, fixed size variant
        /// </summary>
        FixedSize = 3,
        /// <summary>
        /// A "group" according to the protobuf specification; a sub-message
        /// delimited by start and end markers
        /// </summary>
        Group = 4
    }
}
