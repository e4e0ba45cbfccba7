// Stand-in for the Unity engine's UnityEngine.EventSystems: event data, the handler interfaces, UIBehaviour, EventSystem
// (current object and selection) and EventTrigger. There is no input module or raycasting: a host delivers pointer events
// by calling the handler interfaces on the components it targets.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
    public abstract class AbstractEventData {
        public bool used { get; private set; }
        public virtual void Use() { used = true; }
        public virtual void Reset() { used = false; }
    }

    public class BaseEventData : AbstractEventData {
        private readonly EventSystem eventSystem;
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
        public GameObject selectedObject {
            // With no event system the getter gives null and the setter does nothing in this stub,
            // whereas Unity's BaseEventData uses its event system without a check, so both would
            // throw.
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; } = -1;
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    /// <summary>Instantiate copies components field by field, so a clone would share the original's listener lists; Unity
    /// does not copy listeners added at runtime. A clone has a new instance id, so this hands it a fresh value.</summary>
    internal static class PerInstance {
        public static T Get<T>(Object self, ref T value, ref int owner) where T : class, new() {
            if (value == null || owner != self.GetInstanceID()) { value = new T(); owner = self.GetInstanceID(); }
            return value;
        }
        public static void Set<T>(Object self, ref T value, ref int owner, T newValue) { value = newValue; owner = self.GetInstanceID(); }
    }

    public abstract class UIBehaviour : MonoBehaviour {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private GameObject selected;
        private bool selecting;

        /// <summary>
        /// Here the last system enabled or assigned becomes current, and assigning one not yet
        /// listed adds it; in Unity the first enabled system stays current, and assigning an
        /// unknown system only logs an error.
        /// </summary>
        public static EventSystem current {
            get { return systems.Count > 0 ? systems[systems.Count - 1] : null; }
            set { systems.Remove(value); if (value != null) systems.Add(value); }
        }
        public GameObject currentSelectedGameObject { get { return selected; } }

        protected virtual void OnEnable() { current = this; }
        protected virtual void OnDisable() { systems.Remove(this); }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        /// <summary>Moves the selection: OnDeselect on the old object's handlers, then OnSelect on the new one's.</summary>
        public void SetSelectedGameObject(GameObject target, BaseEventData eventData) {
            // A nested selection throws here, whereas Unity logs an error and returns without
            // changing the selection.
            if (selecting) throw new InvalidOperationException("Attempting to select " + target + " while already selecting an object.");
            if (target == selected) return;
            selecting = true;
            try {
                // Handlers run whether or not their component is enabled, unlike Unity's
                // ExecuteEvents, which sends only to active and enabled behaviours.
                if (selected != null) foreach (IDeselectHandler h in selected.GetComponents<IDeselectHandler>()) h.OnDeselect(eventData);
                selected = target;
                if (selected != null) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(eventData);
            } finally { selecting = false; }
        }
    }

    public enum EventTriggerType {
        /// <summary>
        /// Nothing here handles move events, so an entry with Move never runs, whereas Unity's
        /// EventTrigger also handles OnMove.
        /// </summary>
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect,
        Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    /// <summary>Runs the callbacks of its entries whose eventID matches the event it receives.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
        IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, ISubmitHandler, ICancelHandler {

        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        private List<Entry> entries;
        private int entriesOwner;
        /// <summary>
        /// A clone starts with an empty list here, since PerInstance hands it a fresh one; in Unity
        /// the list is serialized, so a clone gets the original's entries.
        /// </summary>
        public List<Entry> triggers {
            get { return PerInstance.Get(this, ref entries, ref entriesOwner); }
            set { PerInstance.Set(this, ref entries, ref entriesOwner, value); }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData) {
            foreach (Entry e in triggers.ToArray()) if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
        public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
        public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
        public virtual void OnUpdateSelected(BaseEventData eventData) { Execute(EventTriggerType.UpdateSelected, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
        public virtual void OnSubmit(BaseEventData eventData) { Execute(EventTriggerType.Submit, eventData); }
        public virtual void OnCancel(BaseEventData eventData) { Execute(EventTriggerType.Cancel, eventData); }
    }
}
