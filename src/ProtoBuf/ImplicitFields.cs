namespace ProtoBuf
{
    /// <summary>
    /// Indicates whether a type will be automatically (implicitly) serialized, and using
    /// which member visibility rules. Regardless of setting, values are subject to
    /// ProtoIgnore and ProtoMember rules.
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// No fields are automatically serialized; all serializable members require a suitable
        /// attribute such as ProtoMember. This is the default setting.
        /// </summary>
        None = 0,
        /// <summary>
        /// Public members are automatically serialized
        /// </summary>
        AllPublic = 1,
        /// <summary>
        /// All fields, public and non-public, are automatically serialized
        /// </summary>
        AllFields = 2
    }
}
