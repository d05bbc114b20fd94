using UnityEngine;

namespace UI
{
    /// <summary>A shared pool in the workshop's lists.</summary>
    public class WorkshopCardPoolItemViewData
    {
        public Sprite image;
        public string name;
        /// <summary>The pool still waits for some of its files.</summary>
        public bool isPendingResource;
        public bool isWarning;
        public bool isError;
        public bool isWaiting;
        public string author;
        public bool numberVisible;
        public int number;
        public int rating;
    }

    public class WorkshopCardPoolDetailsViewData
    {
        public string creator;
        public string creationTime;
        public string cardCount;
        public string description;
        public string version;
        public string positiveRating;
        public string negativeRating;
        public string dependencies;
    }

    public class WorkshopCardDetailsViewData
    {
        public CardViewData card;
        public Sprite cardImage;
        public string cardPoolName;
        public string creator;
        public Sprite characterIcon;
        public string characterName;
        public string flavor;
        public string positiveRating;
        public string negativeRating;
        /// <summary>The names of the card's sounds.</summary>
        public string[] sounds;
    }

    public class WorkshopCommentViewData
    {
        public string comment;
        public string time;
        public int rating;
        public string userName;
    }

    /// <summary>What a card shows of itself: its name, cost and text.</summary>
    public class CardViewData
    {
        public string name;
        public int cost;
        public string description;
    }
}
