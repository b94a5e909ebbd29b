namespace ProtoBuf
{
    /// <summary>
    /// Opaque token used to hold the current open object between the
    /// Start/AppendSubItem and End/EndSubItem methods
    /// </summary>
    public struct SubItemToken
    {
        /// <summary>
        /// Set only by the constructor and readonly afterwards, so copies of the token cannot drift
        /// apart.
        /// </summary>
        internal readonly int value;
        internal SubItemToken(int value) { this.value = value; }
    }
}
