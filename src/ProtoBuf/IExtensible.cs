namespace ProtoBuf{
    /// <summary>
    /// Describes an instance that has intrinsic support for being extended
    /// </summary>
    /// <remarks>ProtoBuf partial classes automatically implement this interface as required,
    /// but derived types can also do so by inheriting from Extensible</remarks>
    public interface IExtensible
    {
        /// <summary>
        /// Retrieves the extension object associated with this instance, optionally creating it if required.
        /// </summary>
        /// <param name="createIfMissing">Should a new extension object be created if it does not already exist?</param>
        /// <returns>An instance of IExtension that can be used to store and lookup extension values</returns>
        IExtension GetExtensionObject(bool createIfMissing);
    }
}
