using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>The table's background: reports the pointer going down and coming up on it.</summary>
    public class TableBackground : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public event Action<PointerEventData> onPointerDown;
        public event Action<PointerEventData> onPointerUp;

        public void OnPointerDown(PointerEventData eventData)
        {
            onPointerDown?.Invoke(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onPointerUp?.Invoke(eventData);
        }
    }

    /// <summary>A row of card anchors, one a card, spaced evenly around the row's centre.</summary>
    public abstract class CardAnchorList : MonoBehaviour
    {
        [SerializeField]
        private float _spacing = 1.5f;

        private readonly List<Transform> _anchors = new List<Transform>();

        public Transform addAnchor(int index)
        {
            var anchor = new GameObject("Anchor").transform;
            anchor.SetParent(transform);
            _anchors.Insert(Mathf.Clamp(index, 0, _anchors.Count), anchor);
            layout();
            return anchor;
        }

        /// <summary>An anchor destroyed with its card leaves the row, and the others close up.</summary>
        protected void layout()
        {
            _anchors.RemoveAll(anchor => anchor == null);
            for (int i = 0; i < _anchors.Count; i++)
            {
                _anchors[i].localPosition = new Vector3((i - (_anchors.Count - 1) / 2f) * _spacing, 0, 0);
            }
        }
    }

    /// <summary>A side's servants on the table.</summary>
    public class Field : CardAnchorList
    {
        public void updateField(float deltaTime)
        {
            layout();
        }
    }

    /// <summary>A side's hand on the table.</summary>
    public class HandList : CardAnchorList
    {
        public void updateHand(float deltaTime)
        {
            layout();
        }
    }

    /// <summary>A side's master; nothing on it moves by itself.</summary>
    public class Master : MonoBehaviour
    {
        public void updateMaster(float deltaTime)
        {
        }
    }

    /// <summary>A side's gems.</summary>
    public class Gem : MonoBehaviour { }
    /// <summary>A side's deck or grave.</summary>
    public class Deck : MonoBehaviour { }
    /// <summary>A side's skill.</summary>
    public class Skill : MonoBehaviour { }
    /// <summary>A side's item.</summary>
    public class Item : MonoBehaviour { }
    public class TurnEndButton : MonoBehaviour { }
    /// <summary>Shows the fatigue a player takes from an empty deck.</summary>
    public class Fatigue : MonoBehaviour { }
    /// <summary>Shows the cards to discover one from.</summary>
    public class DiscoverDialog : MonoBehaviour { }
}

namespace UI.Assets
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class UIAssetsNamespace { }
}

namespace UI.Component
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class UIComponentNamespace { }
}
