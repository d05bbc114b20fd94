using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Registration of the running Steam account: only an email and a nickname are asked.
    /// </summary>
    public class RegisterViaSteamPanel : FormPanel
    {
        [SerializeField] InputField _emailInput;
        [SerializeField] InputField _nicknameInput;
        [SerializeField] Button _eulaButton;
        [SerializeField] Button _registerButton;
        [SerializeField] Button _closeButton;

        public event Action onRegisterClick;
        public event Action onShowEULAClick;

        protected override void Awake()
        {
            base.Awake();
            _eulaButton.onClick.AddListener(() => onShowEULAClick?.Invoke());
            _registerButton.onClick.AddListener(() => onRegisterClick?.Invoke());
            _closeButton.onClick.AddListener(hide);
        }

        public RegisterViaSteamInfo getRegisterInfo()
        {
            return new RegisterViaSteamInfo()
            {
                email = _emailInput.text,
                nickName = _nicknameInput.text
            };
        }
    }
}
