using UnityEngine;
using UnityEngine.UI;

namespace Game {
    public class NodeDocument : MonoBehaviour {
        [SerializeField]
        private IGensoukyo.HTMLRenderer _html;
        [SerializeField]
        private Button _closeBtn;

        /// <summary>
        /// Each call replaces the previous HTML before the panel is shown.
        /// </summary>
        public void Show(string str) {
            _html.Html = str;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hide only deactivates the panel, so the last HTML stays until the next Show.
        /// </summary>
        public void Hide() {
            gameObject.SetActive(false);
        }

        void Awake() {
            _closeBtn.onClick.AddListener(Hide);
        }
    }
}
