namespace UI
{
    /// <summary>
    /// What a room list item shows of a room.
    /// </summary>
    public class RoomItemViewData
    {
        public string roomName;
        public bool canJoin;
        public bool locked;
        public bool homebrew;
    }
}
