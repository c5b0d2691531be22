// Stand-in for the Unity engine's UI components (UnityEngine.UI), plain data: graphics keep their
// colour, sprite, fill and text; selectables keep interactable and colours; sliders, toggles and
// dropdowns keep and clamp their value and raise onValueChanged when it changes; buttons raise
// onClick when pressed. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; } = Type.Simple;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public int fillOrigin { get; set; }
        public bool fillClockwise { get; set; } = true;
        public bool preserveAspect { get; set; }

        /// <summary>Clamped to 0..1, as in the engine.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        public bool supportRichText { get; set; } = true;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255),
                    highlightedColor = new Color32(245, 245, 245, 255),
                    pressedColor = new Color32(200, 200, 200, 255),
                    selectedColor = new Color32(245, 245, 245, 255),
                    disabledColor = new Color32(200, 200, 200, 128),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }

        public static bool operator ==(ColorBlock a, ColorBlock b)
        {
            return a.normalColor == b.normalColor && a.highlightedColor == b.highlightedColor && a.pressedColor == b.pressedColor
                && a.selectedColor == b.selectedColor && a.disabledColor == b.disabledColor
                && a.colorMultiplier == b.colorMultiplier && a.fadeDuration == b.fadeDuration;
        }

        public static bool operator !=(ColorBlock a, ColorBlock b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is ColorBlock other && this == other; }

        public override int GetHashCode() { return normalColor.GetHashCode() ^ pressedColor.GetHashCode(); }
    }

    public class Selectable : UIBehaviour
    {
        bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

        public virtual bool IsInteractable() { return m_Interactable; }

        /// <summary>Makes this the current EventSystem's selected object; does nothing when there is no EventSystem.</summary>
        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es == null || es.alreadySelecting) return;
            es.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }

        /// <summary>A left click presses the button: onClick runs if it is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float m_MinValue, m_MaxValue = 1f, m_Value;
        bool m_WholeNumbers;

        public Direction direction { get; set; } = Direction.LeftToRight;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); } } }

        /// <summary>Clamped to minValue..maxValue; a change raises onValueChanged with the new value.</summary>
        public virtual float value { get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value); } }

        public float normalizedValue
        {
            get { return Math.Abs(maxValue - minValue) < 1e-6f ? 0f : Mathf.Clamp01((value - minValue) / (maxValue - minValue)); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }

        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) newValue = Mathf.Round(newValue);
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) onValueChanged.Invoke(newValue);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change raises onValueChanged with the new state.</summary>
        public bool isOn { get { return m_IsOn; } set { Set(value); } }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool sendCallback = true)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        /// <summary>A left click flips isOn if the toggle is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }

            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;

        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

        /// <summary>
        /// As in the engine: setting the same value, or any value while there are no options, does
        /// nothing; otherwise the value is clamped to the options and onValueChanged is raised.
        /// </summary>
        public int value { get { return m_Value; } set { Set(value); } }

        public void SetValueWithoutNotify(int input) { Set(input, false); }

        void Set(int value, bool sendCallback = true)
        {
            if (value == m_Value || options.Count == 0) return;
            m_Value = Mathf.Clamp(value, 0, options.Count - 1);
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            OptionData data = m_Value >= 0 && m_Value < options.Count ? options[m_Value] : null;
            if (captionText) captionText.text = data != null && data.text != null ? data.text : "";
            if (captionImage)
            {
                captionImage.sprite = data != null ? data.image : null;
                captionImage.enabled = captionImage.sprite != null;
            }
        }

        public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options) this.options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> options)
        {
            foreach (Sprite s in options) this.options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }
    }
}
