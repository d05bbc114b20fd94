using UnityEngine;

namespace Game
{
    /// <summary>
    /// Base of the managers held by the main manager: each finds the main manager above it and its fellow managers.
    /// </summary>
    public abstract class Manager : MonoBehaviour
    {
        MainManager _mainManager;
        public MainManager game
        {
            get
            {
                if (_mainManager == null)
                    _mainManager = GetComponentInParent<MainManager>(true);
                return _mainManager;
            }
        }
        public T getManager<T>() where T : Component
        {
            return game.GetComponentInChildren<T>(true);
        }
    }
}
