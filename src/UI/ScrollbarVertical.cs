/*
 * Gives typed access to a vertical scrollbar's parts: the Image and Scrollbar on its root and the
 * Image on the "Sliding Area/Handle" child. The fields may come from the inspector or from init,
 * which looks all three up at once. The getters below fill any field still null on first use and
 * return the stored one after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace UI
{
		[BJSYGameCore.AutoCompo.AutoCompoAttribute(23084)]
		public class ScrollbarVertical : BJSYGameCore.UI.UIObject
		{
				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(34470, "./")]
				private UnityEngine.UI.Image as_Image;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(32128, "./")]
				private UnityEngine.UI.Scrollbar as_Scrollbar;

				[UnityEngine.SerializeField]
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(34478, "./Sliding Area/Handle")]
				private UnityEngine.UI.Image _HandleImage;

				public void init()
				{
						this.as_Image = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Image>();
						this.as_Scrollbar = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Scrollbar>();
						this._HandleImage = this.transform.findByPath("./Sliding Area/Handle").GetComponent<UnityEngine.UI.Image>();
				}

				/// <summary>
				/// Both the root Image and the Scrollbar are looked up on the same object, the root
				/// itself.
				/// </summary>
				public UnityEngine.UI.Image m_as_Image { get {if(as_Image == null) as_Image = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Image>(); return as_Image;}}
				public UnityEngine.UI.Scrollbar m_as_Scrollbar { get {if(as_Scrollbar == null) as_Scrollbar = this.transform.findByPath("./").GetComponent<UnityEngine.UI.Scrollbar>(); return as_Scrollbar;}}
				public UnityEngine.UI.Image HandleImage { get { if(_HandleImage == null) _HandleImage = this.transform.findByPath("./Sliding Area/Handle").GetComponent<UnityEngine.UI.Image>(); return _HandleImage;} }
		}
}
