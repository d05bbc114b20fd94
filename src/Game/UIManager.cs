using UnityEngine;

namespace Game
{
    /// <summary>
    /// The UI root behind game.ui: the shared dialog, the page switcher and the UI objects under it.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        [SerializeField] private UI.UIDialog _dialog;
        [SerializeField] private UI.Main _mainUI;
        public UI.UIDialog dialog => _dialog;
        public UI.Main mainUI => _mainUI;

        /// <summary>
        /// The first object of the type under the UI root, hidden ones included.
        /// </summary>
        public T getObject<T>() => GetComponentInChildren<T>(true);

        void Awake()
        {
            // The dialog waits hidden until a Show call opens it.
            _dialog.hide();
        }
    }
}
