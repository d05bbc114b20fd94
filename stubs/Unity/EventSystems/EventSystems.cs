// Stand-in for UnityEngine.EventSystems: pointer and drag event data and the handler interfaces that the host's
// commands call, and UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
    public class BaseEventData
    {
        /// <summary>
        /// This is directly settable here; Unity exposes used as read-only, set by Use() and
        /// cleared by Reset().
        /// </summary>
        public bool used { get; set; }
    }
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Only Left is defined; Unity's InputButton also has Right and Middle.
        /// </summary>
        public enum InputButton { Left }
        public InputButton button { get; set; }
    }

    /// <summary>Its lifecycle methods are called by name, as Unity calls them.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnTransformParentChanged() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
