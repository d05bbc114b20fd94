/*
 * Awake keeps the base setup and wires four buttons to events; the panel itself sends nothing. A
 * listener reads the four fields through getRegisterInfo, which copies them as typed, so comparing
 * the password with its repeat is left to the caller, and setCaptcha only swaps the shown image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Registration by email. Clicks are only passed on as events.
    /// </summary>
    public class RegisterPanel : FormPanel
    {
        [SerializeField] private InputField _emailInput;
        [SerializeField] private InputField _nicknameInput;
        [SerializeField] private InputField _passwordInput;
        [SerializeField] private InputField _repeatPasswordInput;
        [SerializeField] private Image _captchaImage;
        [SerializeField] private Button _captchaButton;
        [SerializeField] private Button _eulaButton;
        [SerializeField] private Button _registerButton;
        [SerializeField] private Button _loginButton;

        public event Action onCaptchaClick;
        public event Action onRegisterClick;
        public event Action onShowEULAClick;
        public event Action onLoginClick;

        protected override void Awake()
        {
            // Called first so the base class's own Awake still runs under this override.
            base.Awake();
            _captchaButton.onClick.AddListener(() => onCaptchaClick?.Invoke());
            _eulaButton.onClick.AddListener(() => onShowEULAClick?.Invoke());
            _registerButton.onClick.AddListener(() => onRegisterClick?.Invoke());
            _loginButton.onClick.AddListener(() => onLoginClick?.Invoke());
        }

        public RegisterInfo getRegisterInfo()
        {
            // Each call makes a new RegisterInfo from the fields as they are at that moment.
            return new RegisterInfo()
            {
                email = _emailInput.text,
                nickName = _nicknameInput.text,
                password = _passwordInput.text,
                repeatPassword = _repeatPasswordInput.text
            };
        }

        public void setCaptcha(Sprite sprite)
        {
            _captchaImage.sprite = sprite;
        }
    }
}
