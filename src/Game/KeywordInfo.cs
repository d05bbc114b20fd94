using System;

namespace Game
{
    /// <summary>
    /// A keyword: its id, its untranslated name and description, and the type of its value.
    /// </summary>
    public class KeywordInfo
    {
        public string key;
        public string name;
        public string desc;
        public Type type;
    }
}
