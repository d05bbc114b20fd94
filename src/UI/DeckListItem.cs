using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// What a row of a pool or deck list shows.
    /// </summary>
    public class DeckListItemViewData
    {
        public string name;
        public Sprite image;
        public DeckListItem.Mode mode;
        public bool isError;
    }

    /// <summary>
    /// A row of a pool or deck list: a name, an image, and a delete button in the CanDelete mode. Clicks are
    /// only passed on.
    /// </summary>
    public class DeckListItem : MonoBehaviour
    {
        public enum Mode
        {
            Default,
            CanDelete,
        }

        [SerializeField] private Button _button;
        [SerializeField] private Text _nameText;
        [SerializeField] private Image _image;
        [SerializeField] private Button _deleteButton;
        [SerializeField] private GameObject _errorObj;

        public event Action<DeckListItem> onClick;
        public event Action<DeckListItem> onClickDelete;

        public void update(DeckListItemViewData data)
        {
            _nameText.text = data.name;
            _image.sprite = data.image;
            _deleteButton.gameObject.SetActive(data.mode == Mode.CanDelete);
            _errorObj.SetActive(data.isError);
        }

        private void Awake()
        {
            _button.onClick.AddListener(() => onClick?.Invoke(this));
            _deleteButton.onClick.AddListener(() => onClickDelete?.Invoke(this));
        }
    }
}
