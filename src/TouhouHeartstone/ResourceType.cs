namespace TouhouHeartstone
{
    /// <summary>
    /// Kinds of files a card pool uses. Texture and Sound are also spelled image and sound: the same values.
    /// </summary>
    public enum ResourceType
    {
        CardPool = 0,
        Texture = 1,
        image = Texture,
        Sound = 2,
        sound = Sound,
        CoverImage = 3,
    }
}
