using System;
using UnityEngine;

namespace Game
{
    // Temporary, until issue 4's UI manager lands: a dialog that only keeps what it was asked to show.
    public class UIManager : MonoBehaviour
    {
        public class Dialog
        {
            public string title, content;
            public void ShowConfirm(string title, string content, Action onConfirm = null)
            {
                this.title = title;
                this.content = content;
            }
        }
        public Dialog dialog { get; } = new Dialog();
    }
}
