namespace ProtoBuf.Meta
{
    /// <summary>
    /// Event signature for lock-contention notifications
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
