/*
 * Gives typed access to a toggle's parts: the Toggle on its root, the Background and Checkmark
 * images under it, and the Label text. init fetches all four at once. Each getter fetches its own
 * only while its field is null, so either route fills the fields, and components set in the
 * inspector are used as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace UI
{
		[BJSYGameCore.AutoCompo.AutoCompoAttribute(19258)]
		public class UIToggle : BJSYGameCore.UI.UIObject
		{
				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(39640, "./")]
				private UnityEngine.UI.Toggle _as_Toggle;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(39646, "./Background")]
				private UnityEngine.UI.Image _BackgroundImage;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(39648, "./Background/Checkmark")]
				private UnityEngine.UI.Image _CheckmarkImage;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(39660, "./Label")]
				private UnityEngine.UI.Text _LabelText;

				public void init()
				{
						this._as_Toggle = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Toggle>();
						this._BackgroundImage = this.transform.findByPath("./Background").GetComponent<UnityEngine.UI.Image>();
						// The checkmark is a child of the background, so its path goes through
						// "Background".
						this._CheckmarkImage = this.transform.findByPath("./Background/Checkmark").GetComponent<UnityEngine.UI.Image>();
						this._LabelText = this.transform.findByPath("./Label").GetComponent<UnityEngine.UI.Text>();
				}

				/// <summary>
				/// Unity's == null is also true for a destroyed component, so after that the getter
				/// searches the path again.
				/// </summary>
				public UnityEngine.UI.Toggle asToggle { get { if(_as_Toggle == null) _as_Toggle = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Toggle>(); return _as_Toggle;} }
				public UnityEngine.UI.Image BackgroundImage { get { if(_BackgroundImage == null) _BackgroundImage = this.transform.findByPath("./Background").GetComponent<UnityEngine.UI.Image>(); return _BackgroundImage;} }
				public UnityEngine.UI.Image CheckmarkImage { get { if(_CheckmarkImage == null) _CheckmarkImage = this.transform.findByPath("./Background/Checkmark").GetComponent<UnityEngine.UI.Image>(); return _CheckmarkImage;} }
				public UnityEngine.UI.Text LabelText { get { if(_LabelText == null) _LabelText = this.transform.findByPath("./Label").GetComponent<UnityEngine.UI.Text>(); return _LabelText;} }
		}
}
