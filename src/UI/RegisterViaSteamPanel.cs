/*
 * Awake keeps the base setup and wires the EULA and register buttons to events, while the close
 * button calls hide directly. getRegisterInfo copies the two fields as typed, with no checking.
 */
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
        [SerializeField] private InputField _emailInput;
        [SerializeField] private InputField _nicknameInput;
        [SerializeField] private Button _eulaButton;
        [SerializeField] private Button _registerButton;
        [SerializeField] private Button _closeButton;

        public event Action onRegisterClick;
        public event Action onShowEULAClick;

        protected override void Awake()
        {
            base.Awake();
            _eulaButton.onClick.AddListener(() => onShowEULAClick?.Invoke());
            _registerButton.onClick.AddListener(() => onRegisterClick?.Invoke());
            // No listener is told of the close; the panel just hides itself.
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
