using UnityEngine;

namespace Game
{
    public enum TutorialID
    {
        PVE,
        Build
    }

    /// <summary>
    /// Which tutorials the player has closed, kept in PlayerPrefs.
    /// </summary>
    public class TutorialManager : Manager
    {
        public bool isTutorialClosed(TutorialID id)
        {
            return PlayerPrefs.GetInt("TutorialClosed" + id, 0) != 0;
        }
    }
}
