// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): the EventSystem that
// keeps the selected UI object, the event data and the handler interfaces the UI components use.
// No input module: nothing is pointed at or clicked by itself; a test calls the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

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
        }

        public bool alreadySelecting { get; private set; }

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
