/*
 * Wraps a clickable panel: an Image and a Button on its root, and a Text on the child "Text". Each
 * button click is passed on as the onButtonClick event. init looks the three components up and
 * subscribes to the button, and clear removes that same listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace UI
{
		[BJSYGameCore.AutoCompo.AutoCompoAttribute(-8252)]
		public class Confirm : BJSYGameCore.UI.UIObject
		{
				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(-8256, "./")]
				private UnityEngine.UI.Image _Image;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(-8260, "./")]
				private UnityEngine.UI.Button _Button;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(-8254, "./Text")]
				private UnityEngine.UI.Text _Text;

				public void init()
				{
						this._Image = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Image>();
						this._Button = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Button>();
						this._Button.onClick.AddListener(this.ButtonClickCallback);
						this._Text = this.transform.findByPath("./Text").GetComponent<UnityEngine.UI.Text>();
				}

				public void clear()
				{
						this._Button.onClick.RemoveListener(this.ButtonClickCallback);
				}

				/// <summary>
				/// These getters return the fields as they are, with no lookup, so they hold only
				/// what the inspector or init put there.
				/// </summary>
				public UnityEngine.UI.Image image { get {return  _Image;} }
				public UnityEngine.UI.Button button { get {return  _Button;} }
				public UnityEngine.UI.Text text { get {return  _Text;} }

				public event Action onButtonClick;
				private void ButtonClickCallback()
				{
						if(this.onButtonClick != null) this.onButtonClick();
				}
		}
}
