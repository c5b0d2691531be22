// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): the EventSystem that
// keeps the selected UI object, the event data and the handler interfaces the UI components use.
// No input module: nothing is pointed at or clicked by itself; a test calls the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual bool used { get { return m_Used; } }
        public virtual void Use() { m_Used = true; }
        public virtual void Reset() { m_Used = false; }
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerPress { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        /// <summary>The first enabled EventSystem, or null when the scene has none (then Select() does nothing).</summary>
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => !s);
                return systems.Count > 0 ? systems[0] : null;
            }
            set
            {
                if (systems.Remove(value)) systems.Insert(0, value);
            }
        }

        public GameObject currentSelectedGameObject { get { return selected ? selected : null; } }
        public GameObject firstSelectedGameObject { get; set; }
        public bool alreadySelecting { get; private set; }
        public bool sendNavigationEvents { get; set; } = true;

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            alreadySelecting = true;
            try
            {
                if (selected == this.selected) return;
                GameObject old = this.selected;
                if (old) foreach (IDeselectHandler h in Handlers<IDeselectHandler>(old)) h.OnDeselect(pointer);
                this.selected = selected;
                if (selected) foreach (ISelectHandler h in Handlers<ISelectHandler>(selected)) h.OnSelect(pointer);
            }
            finally { alreadySelecting = false; }
        }

        public bool IsPointerOverGameObject() { return false; }

        // Like ExecuteEvents: the handlers on the object itself, from enabled components only.
        static IEnumerable<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            foreach (T h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) yield return h;
        }

        void OnEnable() { systems.Add(this); }

        void OnDisable() { systems.Remove(this); }

        internal static void Reset() { systems.Clear(); }
    }
}
