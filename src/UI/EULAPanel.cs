using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shows the licence agreement and privacy policy until closed.
    /// </summary>
    public class EULAPanel : ClosablePanel
    {
        [SerializeField] private Text _text;

        public void Show(string text)
        {
            _text.text = text;
            gameObject.SetActive(true);
        }
    }
}
