namespace RokuonsanCore
{
    /// <summary>
    /// Unlike the other handlers, this one carries no sender.
    /// </summary>
    public delegate void MediaEventHandler(MediaEventArgs e);
}
