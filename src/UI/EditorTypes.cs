using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// Who asked the card pool editor's card picker for a card; the editor that asked receives the picked card with it.
    /// </summary>
    public interface ICardSelectSource
    {
    }

    /// <summary>
    /// The side of an action define a port is added to.
    /// </summary>
    public enum ActionPortDefineType
    {
        input,
        output,
    }

    /// <summary>
    /// A port to add to an action define: its name, side and value type.
    /// </summary>
    public class ActionPortDefineItem
    {
        public string name;
        public ActionPortDefineType portType;
        public Type type;
        public bool isArray;
        public bool isParams;
        public ActionPortDefineItem(string name, ActionPortDefineType portType, Type type, bool isArray, bool isParams)
        {
            this.name = name;
            this.portType = portType;
            this.type = type;
            this.isArray = isArray;
            this.isParams = isParams;
        }
    }

    /// <summary>
    /// A property of a card as the editor lists it: its name, value type and value.
    /// </summary>
    public class PropertyItemInfo
    {
        public string name;
        public NodeValueType type;
        public object value;
        public PropertyItemInfo(string name, NodeValueType type)
        {
            this.name = name;
            this.type = type;
        }
    }

    /// <summary>
    /// The button beside a property's value that opens what the value names.
    /// </summary>
    public class ValueInputFieldButton : MonoBehaviour, IPointerClickHandler
    {
        public event Action<ValueInputFieldButton> onClick;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke(this);
        }
    }
}
