// Stand-in for the MukioI18n library's marker attributes: they tell the string extractor which texts to translate.
using System;

namespace MukioI18n
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TranslateMsgAttribute : Attribute
    {
        public string comment { get; }
        public string context { get; }
        public TranslateMsgAttribute(string comment = null, string context = null)
        {
            this.comment = comment;
            this.context = context;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TranslateAttribute : Attribute
    {
        public string comment { get; }
        public TranslateAttribute(string comment = null) { this.comment = comment; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TranslateContextAttribute : Attribute
    {
        public bool allowTextChange { get; set; }
    }
}
