using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A panel over the menu that starts hidden and hides itself with its close button.
    /// </summary>
    public class ClosablePanel : MonoBehaviour
    {
        [SerializeField] private Button _closeButton;

        void Awake()
        {
            gameObject.SetActive(false);
            _closeButton.onClick.AddListener(() => gameObject.SetActive(false));
        }
    }
}
