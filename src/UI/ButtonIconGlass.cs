using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A menu button with a mark for what the player hasn't seen yet.
    /// </summary>
    public class ButtonIconGlass : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _newMark;

        public Button button => _button;

        public void setNewMarkVisible(bool visible)
        {
            _newMark.SetActive(visible);
        }
    }
}
