/*
 * Drives a two-stage account recovery panel: Display opens it on the first container, SwitchStage
 * swaps between the two containers, and getRecoverInfo reads back the typed email and captcha.
 * Each button only raises an event. Moving between stages, loading a captcha sprite with
 * setCaptcha and showing errors with ShowMessage are left to whoever listens.
 */
using BJSYGameCore.UI;
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class RecoverPanel : UIObject
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Text _hintText;

        [SerializeField] private InputField _emailInput;
        [SerializeField] private InputField _captchaInput;
        [SerializeField] private Image _captchaImage;
        [SerializeField] private Button _captchaButton;
        [SerializeField] private Button _backButton;
        [SerializeField] private Button _backButton2;
        [SerializeField] private Button _commitButton;


        [SerializeField] private RectTransform _container2RectTransform;
        [SerializeField] private RectTransform _container1RectTransform;

        public void Display()
        {
            SwitchStage(false);
            display();
        }
        public void SwitchStage(bool stage)
        {
            // false shows the first container and hides the second, and true does the reverse.
            // Either way an old message is hidden so it does not carry over into the other stage.
            _container1RectTransform.gameObject.SetActive(!stage);
            _container2RectTransform.gameObject.SetActive(stage);
            HideMessage();
        }
        public void ShowMessage(string msg)
        {
            _hintText.text = msg;
            // The message box is the parent object of the hint text, so showing and hiding act on
            // that parent rather than on the text alone.
            _hintText.transform.parent.gameObject.SetActive(true);
        }
        public void HideMessage()
        {
            _hintText.transform.parent.gameObject.SetActive(false);
        }

        public void setCaptcha(Sprite sprite)
        {
            _captchaImage.sprite = sprite;
        }
        /// <summary>
        /// The email and the typed captcha.
        /// </summary>
        public RecoverInfo getRecoverInfo()
        {
            return new RecoverInfo()
            {
                email = _emailInput.text,
                captcha = _captchaInput.text
            };
        }

        /// <summary>
        /// Only the buttons are switched; the email and captcha input fields stay editable.
        /// </summary>
        public void setInteractable(bool interactable)
        {
            _captchaButton.interactable = interactable;
            _backButton.interactable = interactable;
            _backButton2.interactable = interactable;
            _commitButton.interactable = interactable;
            _closeButton.interactable = interactable;
        }

        protected override void Awake()
        {
            // The base Awake runs first, then every button is bound to its callback. Both back
            // buttons share one callback and so raise the same event.
            base.Awake();
            _closeButton.onClick.AddListener(onCloseClickedCallback);
            _captchaButton.onClick.AddListener(onCaptchaButtonClickCallback);
            _backButton.onClick.AddListener(onBackButtonClickCallback);
            _backButton2.onClick.AddListener(onBackButtonClickCallback);
            _commitButton.onClick.AddListener(onCommitButtonClickCallback);
        }
        private void onCloseClickedCallback()
        {
            onCloseButtonClick?.Invoke();
        }
        private void onCaptchaButtonClickCallback()
        {
            onCaptchaClick?.Invoke();
        }
        private void onBackButtonClickCallback()
        {
            onBackButtonClick?.Invoke();
        }
        private void onCommitButtonClickCallback()
        {
            onCommitButtonClick?.Invoke();
        }

        public event Action onCloseButtonClick;
        public event Action onCaptchaClick;
        public event Action onBackButtonClick;
        public event Action onCommitButtonClick;
    }
}
