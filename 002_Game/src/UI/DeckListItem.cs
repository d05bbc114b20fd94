using UnityEngine;

namespace UI
{
    /// <summary>A card pool in a list: its name and cover, and whether it offers deletion.</summary>
    public class DeckListItemViewData
    {
        public string name;
        public Sprite image;
        public DeckListItem.Mode mode;
    }

    public class DeckListItem
    {
        public enum Mode
        {
            Default,
            CanDelete,
        }
    }
}
