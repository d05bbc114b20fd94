using System;

namespace UI
{
    /// <summary>
    /// One named sound of a skin and the path of its file.
    /// </summary>
    [Serializable]
    public class SkinSoundRef
    {
        public string name;
        public string path { get; set; }
        public SkinSoundRef() { }
        public SkinSoundRef(string name, string path)
        {
            this.name = name;
            this.path = path;
        }
    }
}
