/*
 * Shows a modal dialog with a title, a content text and buttons in one of three modes: a question
 * with confirm and cancel, a plain confirm, or a list of options made from copies of a template
 * button. Each Show method overwrites the texts, replaces the click listeners of the buttons it
 * uses, hides the others and activates the dialog. Every button these methods set up hides the
 * dialog before running its callback. The Async methods wrap the callback versions in a
 * TaskCompletionSource so a caller can await the choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UI;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace UI
{
		[BJSYGameCore.AutoCompo.AutoCompoAttribute(26860)]
		public class UIDialog : BJSYGameCore.UI.UIObject
		{
				[BJSYGameCore.AutoCompo.AutoCompoAttribute(35564, "./Window/Title")]
				private UnityEngine.UI.Text _titleText;

				[BJSYGameCore.AutoCompo.AutoCompoAttribute(35566, "./Window/Content")]
				private UnityEngine.UI.Text _contentText;

				[BJSYGameCore.AutoCompo.AutoCompoAttribute(32066, "./Window/Buttons")]
				private UnityEngine.RectTransform _buttonsRectTransform;

				[BJSYGameCore.AutoCompo.AutoCompoAttribute(57994, "./Window/Buttons/Cancle")]
				private UnityEngine.UI.Button _cancleButton;

				[BJSYGameCore.AutoCompo.AutoCompoAttribute(57980, "./Window/Buttons/Confirm")]
				private UnityEngine.UI.Button _confirmButton;

				[BJSYGameCore.AutoCompo.AutoCompoAttribute(35570, "./Window/Buttons/Template")]
				private UnityEngine.UI.Button _templateButton;

				public void init()
				{
						this._titleText = this.transform.findByPath("./Window/Title").GetComponent<UnityEngine.UI.Text>();
						this._contentText = this.transform.findByPath("./Window/Content").GetComponent<UnityEngine.UI.Text>();
						this._buttonsRectTransform = this.transform.findByPath("./Window/Buttons").GetComponent<UnityEngine.RectTransform>();
						this._cancleButton = this.transform.findByPath("./Window/Buttons/Cancle").GetComponent<UnityEngine.UI.Button>();
						this._cancleButton.onClick.AddListener(this.CancleButtonClickCallback);
						this._confirmButton = this.transform.findByPath("./Window/Buttons/Confirm").GetComponent<UnityEngine.UI.Button>();
						this._confirmButton.onClick.AddListener(this.ConfirmButtonClickCallback);
						this._templateButton = this.transform.findByPath("./Window/Buttons/Template").GetComponent<UnityEngine.UI.Button>();
						this._templateButton.onClick.AddListener(this.TemplateButtonClickCallback);
				}

				/// <summary>
				/// Removes only the three callbacks init added; listeners set by the Show methods
				/// are left in place.
				/// </summary>
				public void clear()
				{
						this._cancleButton.onClick.RemoveListener(this.CancleButtonClickCallback);
						this._confirmButton.onClick.RemoveListener(this.ConfirmButtonClickCallback);
						this._templateButton.onClick.RemoveListener(this.TemplateButtonClickCallback);
				}

				/// <summary>
				/// Each getter looks its component up by path only while the field is null, so the
				/// first use pays for the search.
				/// </summary>
				public UnityEngine.UI.Text titleText { get { if(_titleText == null) _titleText = this.transform.findByPath("./Window/Title").GetComponent<UnityEngine.UI.Text>(); return _titleText;} }
				public UnityEngine.UI.Text contentText { get { if(_contentText == null) _contentText = this.transform.findByPath("./Window/Content").GetComponent<UnityEngine.UI.Text>(); return _contentText;} }
				public UnityEngine.RectTransform buttonsRectTransform { get { if(_buttonsRectTransform == null) _buttonsRectTransform = this.transform.findByPath("./Window/Buttons").GetComponent<UnityEngine.RectTransform>(); return _buttonsRectTransform;} }
				public UnityEngine.UI.Button cancleButton { get { if(_cancleButton == null) _cancleButton = this.transform.findByPath("./Window/Buttons/Cancle").GetComponent<UnityEngine.UI.Button>(); return _cancleButton;} }

				public event Action onCancleButtonClick;
				private void CancleButtonClickCallback()
				{
						if(this.onCancleButtonClick != null) this.onCancleButtonClick();
				}
				public UnityEngine.UI.Button confirmButton { get { if(_confirmButton == null) _confirmButton = this.transform.findByPath("./Window/Buttons/Confirm").GetComponent<UnityEngine.UI.Button>(); return _confirmButton;} }

				public event Action onConfirmButtonClick;
				private void ConfirmButtonClickCallback()
				{
						if(this.onConfirmButtonClick != null) this.onConfirmButtonClick();
				}
				public UnityEngine.UI.Button templateButton { get { if(_templateButton == null) _templateButton = this.transform.findByPath("./Window/Buttons/Template").GetComponent<UnityEngine.UI.Button>(); return _templateButton;} }

				public event Action onTemplateButtonClick;
				private void TemplateButtonClickCallback()
				{
						if(this.onTemplateButtonClick != null) this.onTemplateButtonClick();
				}

                /// <summary>
                /// Copies of the template button made by ShowOptions; they are kept and reused
                /// across calls, and the list only grows.
                /// </summary>
                List<Button> btnList = new List<Button>();
                protected override void Awake()
				{
						base.Awake();
				}
				public Task<bool> ShowQuestionAsync(string title, string content){
						TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
						// Confirm completes the task with true and cancel with false; the dialog
						// is hidden before the result is set.
						ShowQuestion(title, content, () => tcs.SetResult(true), () => tcs.SetResult(false));
						return tcs.Task;
				}
				public void ShowQuestion(string title, string content, Action onConfirm, Action onCancle = null)
				{
						titleText.text = title;
						contentText.text = content;

						// Earlier listeners are removed so a reused dialog runs only the callbacks
						// of this call.
						confirmButton.onClick.RemoveAllListeners();
						confirmButton.onClick.AddListener(() => {
								gameObject.SetActive(false);
								onConfirm?.Invoke();
						});
						confirmButton.gameObject.SetActive(true);

						cancleButton.gameObject.SetActive(true);
						cancleButton.onClick.RemoveAllListeners();
						cancleButton.onClick.AddListener(() => {
								gameObject.SetActive(false);
								onCancle?.Invoke();
						});

						// Option buttons from an earlier ShowOptions are hidden so only confirm
						// and cancel show.
						for(int i = 0; i < btnList.Count; i++) {
							btnList[i].gameObject.SetActive(false);
						}

						gameObject.SetActive(true);
				}
				public void ShowConfirm(string title, string content, Action onConfirm = null)
				{
						titleText.text = title;
						contentText.text = content;

						confirmButton.onClick.RemoveAllListeners();
						confirmButton.onClick.AddListener(() => {
								gameObject.SetActive(false);
								onConfirm?.Invoke();
						});
						// Cancel is hidden here, so the only way out through the buttons is
						// confirm.
						cancleButton.gameObject.SetActive(false);
						confirmButton.gameObject.SetActive(true);

						for(int i = 0; i < btnList.Count; i++) {
							btnList[i].gameObject.SetActive(false);
						}

						gameObject.SetActive(true);
				}
				
				public Task<int> ShowOptionsAsync(string title, string content, string[] options){
						TaskCompletionSource<int> tcs = new TaskCompletionSource<int>();
						// The task completes with the zero-based index of the chosen entry in
						// options.
						ShowOptions(title, content, options, (index) => tcs.SetResult(index));
						return tcs.Task;
				}
				public void ShowOptions(string title,string content, string[] options, Action<int> onSelectOption)
				{
						titleText.text = title;
						contentText.text = content;

						// Confirm and cancel are hidden; only the option buttons show.
						cancleButton.gameObject.SetActive(false);
						confirmButton.gameObject.SetActive(false);

						for(int i = 0; i < options.Length; i++) {
							// Copies are made only when there are more options than stored
							// buttons. With two stored and four options, two new copies are
							// parented under the buttons container.
							if(btnList.Count <= i) {
								btnList.Add(Instantiate(templateButton, buttonsRectTransform));
							}
							Button btn = btnList[i];
							// The copy keeps each callback's index fixed. The loop variable i is
							// shared across iterations and would read options.Length by the time a
							// button is clicked.
							var index = i;
							btn.onClick.RemoveAllListeners();
							btn.onClick.AddListener(() => {
								gameObject.SetActive(false);
								onSelectOption?.Invoke(index);
							});
							// Needs a Text component on the template or one of its children. The copy of
							// the hidden template is still hidden here, so hidden objects are searched too.
							btn.GetComponentInChildren<Text>(true).text = options[i];
							btn.gameObject.SetActive(true);
						}

						// Leftover buttons from a longer earlier list are hidden. With five stored
						// and three options, buttons 3 and 4 go inactive.
						for(int i = options.Length; i < btnList.Count; i++) {
							btnList[i].gameObject.SetActive(false);
						}

						gameObject.SetActive(true);
				}
		}
}
