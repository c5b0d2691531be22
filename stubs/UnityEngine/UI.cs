// Stand-in for the Unity engine's UI components (UnityEngine.UI), plain data: graphics keep their
// colour, sprite, fill and text; selectables keep interactable and colours; sliders, toggles and
// dropdowns keep and clamp their value and raise onValueChanged when it changes; buttons keep
// onClick. Nothing is drawn.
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
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Clamped to 0..1, as in the engine.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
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

        /// <summary>Makes this the current EventSystem's selected object; does nothing when there is no EventSystem.</summary>
        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es == null || es.alreadySelecting) return;
            es.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>Clamped to 0..1 (the engine's default range); a change raises onValueChanged with the new value.</summary>
        public virtual float value { get { return m_Value; } set { Set(value); } }

        protected virtual void Set(float input)
        {
            float newValue = Mathf.Clamp01(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change raises onValueChanged with the new state.</summary>
        public bool isOn { get { return m_IsOn; } set { Set(value); } }

        void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            onValueChanged.Invoke(m_IsOn);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text { get; set; }

            public OptionData(string text) { this.text = text; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options { get { return m_Options; } }

        /// <summary>
        /// As in the engine: setting the same value, or any value while there are no options, does
        /// nothing; otherwise the value is clamped to the options and onValueChanged is raised.
        /// </summary>
        public int value { get { return m_Value; } set { Set(value); } }

        void Set(int value)
        {
            if (value == m_Value || options.Count == 0) return;
            m_Value = Mathf.Clamp(value, 0, options.Count - 1);
            RefreshShownValue();
            onValueChanged.Invoke(m_Value);
        }

        /// <summary>Shows the chosen option in the caption; the stand-in's dropdowns have no caption to show.</summary>
        public void RefreshShownValue() { }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options) this.options.Add(new OptionData(s));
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
