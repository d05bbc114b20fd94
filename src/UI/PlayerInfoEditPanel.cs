/*
 * Shows a panel for editing a player's nickname and password and for binding or unbinding a Steam
 * account, turning button clicks into events that carry the typed text. Show clears the input
 * fields and the message, and ShowMessage and HideMessage toggle a hint object. Two flags decide
 * which controls take input: a global one set through setInteractable and a Steam one set through
 * setSteamState.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
public class PlayerInfoEditPanel : MonoBehaviour
{
    [SerializeField]
    private Button _closeBtn;
    [SerializeField]
    private GameObject _hintObj;
    [SerializeField]
    private Text _hintText;
    [Header("Nickname")]
    [SerializeField]
    private InputField _nicknameField;
    [SerializeField]
    private Button _nicknameConfirmBtn;
    [Header("Password")]
    [SerializeField]
    private InputField _oldPassField;
    [SerializeField]
    private InputField _newPassField;
    [SerializeField]
    private InputField _repeatPassField;
    [SerializeField]
    private Button _passwordConfirmBtn;
    [Header("Steam")]
    [SerializeField]
    private GameObject _steamObject;
    [SerializeField]
    private Text _steamStateText;
    [SerializeField]
    private Button _steamBindButton;
    [SerializeField]
    private Button _steamUnbindButton;

    public void Show()
    {
        HideMessage();
        gameObject.SetActive(true);
        _nicknameField.text = "";
        _oldPassField.text = "";
        _newPassField.text = "";
        _repeatPassField.text = "";
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void setSteamValid(bool valid)
    {
        _steamObject.SetActive(valid);
    }
    public void setSteamState(string text, bool binded,bool interactable)
    {
        _steamStateText.text = text;
        // Exactly one of the two buttons shows: when not bound the bind button, when bound the
        // unbind button.
        _steamBindButton.gameObject.SetActive(!binded);
        _steamUnbindButton.gameObject.SetActive(binded);
        _steamInteractable = interactable;
        updateInteractable();
    }
    private void Awake()
    {
        _closeBtn?.onClick.AddListener(Hide);
        // The lambda reads the field when the button is clicked, so the event gets the text typed
        // at that moment.
        _nicknameConfirmBtn?.onClick.AddListener(() => onClickNicknameConfirmBtn?.Invoke(_nicknameField.text));
        // The old password is passed on with the new and repeated one, so the change can be checked
        // against it.
        _passwordConfirmBtn?.onClick.AddListener(() => onClickPasswordConfirmBtn?.Invoke(_oldPassField.text, _newPassField.text, _repeatPassField.text));
        // The bool tells listeners which button was pressed: false for bind, true for unbind.
        _steamBindButton?.onClick.AddListener(() => onClickSteamBindBtn?.Invoke(false));
        _steamUnbindButton?.onClick.AddListener(() => onClickSteamBindBtn?.Invoke(true));
    }

    public void ShowMessage(string msg) {
        _hintText.text = msg;
        _hintObj.SetActive(true);
    }
    public void HideMessage() {
        _hintObj.SetActive(false);
    }

    public void setInteractable(bool interactable)
    {
        _globalInteractable = interactable;
        updateInteractable();
    }
    /// <summary>
    /// Both flags start true, and nothing changes a control's interactable state until one of the
    /// two setters runs.
    /// </summary>
    private bool _steamInteractable = true;
    private bool _globalInteractable = true;
    /// <summary>
    /// Steam buttons need both flags, while every other control follows only the global one. For
    /// example, setSteamState(text, false, false) followed by setInteractable(true) leaves the
    /// nickname and password controls usable but both Steam buttons disabled.
    /// setInteractable(false) disables everything whatever the Steam flag.
    /// </summary>
    private void updateInteractable()
    {
        var steamInteractable = _globalInteractable && _steamInteractable;
        _nicknameField.interactable = _globalInteractable;
        _oldPassField.interactable = _globalInteractable;
        _newPassField.interactable = _globalInteractable;
        _repeatPassField.interactable = _globalInteractable;
        _steamBindButton.interactable = steamInteractable;
        _steamUnbindButton.interactable = steamInteractable;
        _nicknameConfirmBtn.interactable = _globalInteractable;
        _passwordConfirmBtn.interactable = _globalInteractable;
        _closeBtn.interactable = _globalInteractable;
    }

    public event Action<string> onClickNicknameConfirmBtn;
    public event Action<string, string, string> onClickPasswordConfirmBtn;
    public event Action<bool> onClickSteamBindBtn;
}
}
