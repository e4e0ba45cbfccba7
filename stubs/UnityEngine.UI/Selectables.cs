// Stand-in for the Unity engine's UnityEngine.UI controls: Selectable, Button, Toggle/ToggleGroup, Slider and InputField.
// Values are kept and events fire as in Unity (setting Toggle.isOn, Slider.value or InputField.text raises onValueChanged
// when the value changes). A host clicks a control through IPointerClickHandler/ISubmitHandler, which respect interactable. A button also runs the calls its prefab wires to
// its onClick (onClickCalls: Unity's persistent calls, "Field.Path.Method(Argument.Path)").
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    [Serializable]
    public class AnimationTriggers {
        public string normalTrigger { get; set; } = "Normal";
        public string highlightedTrigger { get; set; } = "Highlighted";
        public string pressedTrigger { get; set; } = "Pressed";
        public string disabledTrigger { get; set; } = "Disabled";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour {
        private AnimationTriggers triggers = new AnimationTriggers();
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }
        public AnimationTriggers animationTriggers { get { return triggers; } set { triggers = value; } }
        /// <summary>interactable, and no enabled CanvasGroup above it (up to one that ignores its parents) forbids it.</summary>
        public virtual bool IsInteractable() {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
                    if (g.enabled && !g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
        /// <summary>Active, enabled and interactable: the state in which a click does something.</summary>
        protected bool CanBeUsed() { return IsActive() && IsInteractable(); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        private ButtonClickedEvent click;
        private int clickOwner;
        public ButtonClickedEvent onClick {
            get { ButtonClickedEvent e = PerInstance.Get(this, ref click, ref clickOwner); e.persistent = CallPersistent; return e; }
            set { PerInstance.Set(this, ref click, ref clickOwner, value); }
        }

        /// <summary>The calls the prefab wires to onClick (Unity's persistent calls), each "Field.Path.Method(Argument.Path)":
        /// both paths are read from the nearest component at or above the button that has the path's first field.</summary>
        [SerializeField] private string[] onClickCalls = new string[0];

        private void CallPersistent() {
            foreach (string call in onClickCalls) {
                int open = call.IndexOf('(');
                string[] path = call.Substring(0, open).Split('.');
                string argument = call.Substring(open + 1, call.Length - open - 2);
                Component owner = null;
                for (Transform t = transform; t != null && owner == null; t = t.parent) owner = t.GetComponents<Component>().FirstOrDefault(c => Follow(c, path.Take(1)) != null);
                if (owner == null) { Debug.LogError("No " + path[0] + " above " + name + " for its click"); continue; }
                object target = Follow(owner, path.Take(path.Length - 1));
                object[] args = argument.Length == 0 ? new object[0] : new[] { Follow(owner, argument.Split('.')) };
                target.GetType().GetMethods().First(m => m.Name == path[path.Length - 1] && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
        }

        private static object Follow(object from, IEnumerable<string> fields) {
            foreach (string field in fields) {
                System.Reflection.FieldInfo f = null;
                for (Type t = from?.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                from = f?.GetValue(from);
            }
            return from;
        }

        private void Press() { if (CanBeUsed()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        private ToggleEvent changed;
        private int changedOwner;
        private ToggleGroup toggleGroup;
        private bool on;
        public ToggleEvent onValueChanged { get { return PerInstance.Get(this, ref changed, ref changedOwner); } set { PerInstance.Set(this, ref changed, ref changedOwner, value); } }

        public ToggleGroup group {
            get { return toggleGroup; }
            set {
                if (toggleGroup != null) toggleGroup.UnregisterToggle(this);
                toggleGroup = value;
                if (value == null || !IsActive()) return;
                value.RegisterToggle(this);
                if (on) value.NotifyToggleOn(this);
            }
        }

        public bool isOn { get { return on; } set { Set(value, true); } }

        internal void Set(bool value, bool sendCallback) {
            if (on == value) return;
            on = value;
            // In an active group one toggle stays on unless the group allows all to be off.
            if (toggleGroup != null && IsActive() && (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))) {
                on = true;
                toggleGroup.NotifyToggleOn(this);
            }
            if (sendCallback && on == value) onValueChanged.Invoke(on);
        }

        private void Flip() { if (CanBeUsed()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Flip(); }
        public virtual void OnSubmit(BaseEventData eventData) { Flip(); }
        // As in Unity, only enabled toggles count in their group.
        protected virtual void OnEnable() { if (toggleGroup != null) toggleGroup.RegisterToggle(this); }
        protected virtual void OnDisable() { if (toggleGroup != null) toggleGroup.UnregisterToggle(this); }
    }

    public class ToggleGroup : UIBehaviour {
        private readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }

        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }
        /// <summary>Turns every other toggle of the group off (their onValueChanged fires).</summary>
        public void NotifyToggleOn(Toggle toggle) {
            foreach (Toggle t in toggles.ToList()) if (t != toggle && t != null) t.isOn = false;
        }
        public bool AnyTogglesOn() { return toggles.Any(t => t != null && t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t != null && t.isOn); }
        public void SetAllTogglesOff() {
            bool oldAllow = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in toggles.ToList()) if (t != null) t.isOn = false;
            allowSwitchOff = oldAllow;
        }
    }

    public class Slider : Selectable {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        private SliderEvent changed;
        private int changedOwner;
        private float min, max = 1f, current;
        private bool whole;
        public SliderEvent onValueChanged { get { return PerInstance.Get(this, ref changed, ref changedOwner); } set { PerInstance.Set(this, ref changed, ref changedOwner, value); } }
        /// <summary>
        /// Unity moves fillRect and handleRect to show the value and lets a drag change it; here
        /// they are only kept.
        /// </summary>
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }

        // Changing the range or wholeNumbers re-applies the value, which may clamp it and raise onValueChanged.
        public float minValue { get { return min; } set { if (min == value) return; min = value; Set(current, true); } }
        public float maxValue { get { return max; } set { if (max == value) return; max = value; Set(current, true); } }
        public bool wholeNumbers { get { return whole; } set { if (whole == value) return; whole = value; Set(current, true); } }
        public virtual float value { get { return whole ? Mathf.Round(current) : current; } set { Set(value, true); } }
        public float normalizedValue {
            get { return Mathf.Approximately(min, max) ? 0f : Mathf.InverseLerp(min, max, value); }
            set { this.value = Mathf.Lerp(min, max, value); }
        }

        protected virtual void Set(float input, bool sendCallback) {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = Mathf.Round(v);
            if (current == v) return;
            current = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable, ISubmitHandler {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        private OnChangeEvent changed;
        private SubmitEvent endEdit;
        private int changedOwner, endEditOwner;
        private string value = "";
        private int limit;

        public OnChangeEvent onValueChanged { get { return PerInstance.Get(this, ref changed, ref changedOwner); } set { PerInstance.Set(this, ref changed, ref changedOwner, value); } }
        public SubmitEvent onEndEdit { get { return PerInstance.Get(this, ref endEdit, ref endEditOwner); } set { PerInstance.Set(this, ref endEdit, ref endEditOwner, value); } }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        /// <summary>
        /// The text is not filtered by contentType, though Unity's InputField drops characters the
        /// content type forbids.
        /// </summary>
        public ContentType contentType { get; set; }
        public bool isFocused { get; private set; }
        public int caretPosition { get; set; }

        /// <summary>0 means no limit; a new limit cuts the current text.</summary>
        public int characterLimit { get { return limit; } set { limit = Math.Max(0, value); if (limit > 0 && this.value.Length > limit) text = this.value.Substring(0, limit); } }

        public string text {
            get { return value; }
            set {
                string v = value ?? "";
                if (limit > 0 && v.Length > limit) v = v.Substring(0, limit);
                if (this.value == v) return;
                this.value = v;
                caretPosition = Math.Min(caretPosition, v.Length);
                if (textComponent != null) textComponent.text = v;
                if (placeholder != null) placeholder.enabled = v.Length == 0;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>
        /// Unity focuses the field on the next update; here isFocused turns true at once.
        /// </summary>
        public void ActivateInputField() { if (CanBeUsed()) isFocused = true; }
        /// <summary>Ends editing: loses focus and raises onEndEdit with the text.</summary>
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(value); }
        /// <summary>
        /// shift is ignored because there is no selection, while in Unity it extends one.
        /// </summary>
        public void MoveTextEnd(bool shift) { caretPosition = value.Length; }
        public void MoveTextStart(bool shift) { caretPosition = 0; }
        public virtual void OnSubmit(BaseEventData eventData) { if (CanBeUsed()) { if (isFocused) DeactivateInputField(); else ActivateInputField(); } }
    }
}
