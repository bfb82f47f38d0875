namespace DORVOZA.CCHalf
{
    /// <summary>
    /// Send state of a chat message: Wait until the server's ack or the 5 s timeout.
    /// </summary>
    public enum CSMessageState
    {
        Wait,
        Success,
        Fail
    }

    /// <summary>
    /// Whether the half-screen chat panel is slid out. Show is the start value, so the first
    /// Hide of CSChatSystemView.Update runs.
    /// </summary>
    public enum ChatSystemState
    {
        Show,
        Hide
    }
}
