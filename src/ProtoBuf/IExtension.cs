using System.IO;

namespace ProtoBuf{

    /// <summary>
    /// Represents an instance of a type that can be used externally as an "extension" for serialization, providing
    /// storage and access to additional fields that need to be serialized
    /// </summary>
    /// <remarks>Alternative designs are possible, such as returning the extension serialized as a byte-array;
    /// however, this is problematic in a number of scenarios, including where lazy deserialization is being performed.
    /// For that reason (supporting different models), we ask implementations to provide a Stream-oriented API</remarks>
    public interface IExtension
    {
        /// <summary>
        /// Requests a stream into which any additional fields can be stored
        /// </summary>
        Stream BeginAppend();
        /// <summary>
        /// Indicates that all extension data has been written to the stream
        /// </summary>
        /// <param name="stream">The stream originally obtained from BeginAppend</param>
        /// <param name="commit">True if the data is valid and should be stored, false to roll-back</param>
        void EndAppend(Stream stream, bool commit);
        /// <summary>
        /// Requests a stream of the extension data to be consumed, if any is available
        /// </summary>
        /// <returns>A stream of the extension data, or null if none is available</returns>
        Stream BeginQuery();
        /// <summary>
        /// Indicates that all extension data has been read from the stream
        /// </summary>
        void EndQuery(Stream stream);
        /// <summary>
        /// Requests the length of the extension data
        /// </summary>
        int GetLength();
    }
}
