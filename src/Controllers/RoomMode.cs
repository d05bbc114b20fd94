namespace Controllers
{
    /// <summary>
    /// Where a room is played: on this machine, on the local network or through the server.
    /// </summary>
    public enum RoomMode
    {
        Local,
        LAN,
        Online
    }
}
