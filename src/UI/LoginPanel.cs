/*
 * Awake keeps the base setup, then turns each button and the remember toggle into one event; the
 * panel itself does not log in. A listener reads the fields through getLoginInfo and fills them
 * back with SetContent, while setCaptcha and setSteamButtonsValid change only what is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Login by email and password, as a guest or with Steam. Clicks are only passed on as events.
    /// </summary>
    public class LoginPanel : FormPanel
    {
        [SerializeField] private InputField _usernameInput;
        [SerializeField] private InputField _passwordInput;
        [SerializeField] private Image _captchaImage;
        [SerializeField] private Button _captchaButton;
        [SerializeField] private Toggle _rememberToggle;
        [SerializeField] private Button _loginButton;
        [SerializeField] private Button _guestLoginButton;
        [SerializeField] private Button _steamLoginButton;
        [SerializeField] private Button _registerButton;
        [SerializeField] private Button _recoverButton;
        [SerializeField] private Button _closeButton;

        public event Action<bool> onRememberAccountValueChanged;
        public event Action onRegisterClick;
        public event Action onCaptchaClick;
        public event Action onLoginClick;
        public event Action onGuestLoginClick;
        public event Action onRecoverClick;
        public event Action onCloseClick;
        public event Action onSteamLoginClick;

        protected override void Awake()
        {
            // Called first so the base class's own Awake still runs under this override.
            base.Awake();
            _rememberToggle.onValueChanged.AddListener(value => onRememberAccountValueChanged?.Invoke(value));
            _registerButton.onClick.AddListener(() => onRegisterClick?.Invoke());
            _captchaButton.onClick.AddListener(() => onCaptchaClick?.Invoke());
            _loginButton.onClick.AddListener(() => onLoginClick?.Invoke());
            _guestLoginButton.onClick.AddListener(() => onGuestLoginClick?.Invoke());
            _recoverButton.onClick.AddListener(() => onRecoverClick?.Invoke());
            _closeButton.onClick.AddListener(() => onCloseClick?.Invoke());
            _steamLoginButton.onClick.AddListener(() => onSteamLoginClick?.Invoke());
        }

        /// <summary>
        /// A null password leaves the password field as it is.
        /// </summary>
        public void SetContent(bool rememberUsername, string username, string password)
        {
            // Setting isOn raises onRememberAccountValueChanged when the value differs, just as a
            // click would.
            _rememberToggle.isOn = rememberUsername;
            // A null username empties the field rather than keeping it, unlike the password.
            _usernameInput.text = username ?? "";
            if (password != null)
                _passwordInput.text = password;
        }

        /// <summary>
        /// Each call copies the fields as they are at that moment; nothing is checked or trimmed
        /// here.
        /// </summary>
        public LoginInfo getLoginInfo()
        {
            return new LoginInfo()
            {
                username = _usernameInput.text,
                password = _passwordInput.text,
                rememberUsername = _rememberToggle.isOn
            };
        }

        public void setCaptcha(Sprite sprite)
        {
            _captchaImage.sprite = sprite;
        }

        public void setSteamButtonsValid(bool valid)
        {
            // Hides the Steam button entirely rather than only disabling it.
            _steamLoginButton.gameObject.SetActive(valid);
        }
    }
}
