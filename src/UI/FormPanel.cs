using BJSYGameCore.UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// An account form with one message line; while a request runs its buttons are locked.
    /// </summary>
    public class FormPanel : UIObject
    {
        [SerializeField] private Text _messageText;

        /// <summary>
        /// Opens with no message.
        /// </summary>
        public void Display()
        {
            HideMessage();
            display();
        }

        public void ShowMessage(string msg)
        {
            _messageText.text = msg;
            _messageText.gameObject.SetActive(true);
        }

        public void HideMessage()
        {
            _messageText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only the buttons are locked; the fields stay editable.
        /// </summary>
        public void setInteractable(bool interactable)
        {
            foreach (var button in GetComponentsInChildren<Button>(true))
                button.interactable = interactable;
        }
    }
}
