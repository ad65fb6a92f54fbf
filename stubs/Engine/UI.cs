// Stand-in for Unity's UnityEngine.UI (Unity is not available here): state in serialized fields, no rendering or layout.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Math.Clamp(value, 0f, 1f); }
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0f, 1f); }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        /// <summary>
        /// The event data is ignored, so a click with any pointer button invokes onClick, unlike
        /// Unity's Button, which reacts only to the left button; this stub also has no interactable
        /// flag to check.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy) m_OnClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value); } }
        public virtual float value { get => m_WholeNumbers ? MathF.Round(m_Value) : m_Value; set => Set(value); }
        public SliderEvent onValueChanged => m_OnValueChanged;

        /// Clamps (and rounds when wholeNumbers) as Unity does; fires onValueChanged on a change.
        protected virtual void Set(float input)
        {
            float v = Math.Max(m_MinValue, Math.Min(m_MaxValue, input));
            if (m_WholeNumbers) v = MathF.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class Dropdown : MonoBehaviour
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;
            public string text { get => m_Text; set => m_Text = value; }
            public OptionData() { }
            public OptionData(string text) { m_Text = text; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options => m_Options;
        public DropdownEvent onValueChanged => m_OnValueChanged;

        /// As Unity: ignored when unchanged or without options, else clamped; fires onValueChanged.
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Math.Clamp(value, 0, m_Options.Count - 1);
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void ClearOptions() { m_Options.Clear(); m_Value = 0; }
        public void AddOptions(List<string> options) { foreach (string s in options) m_Options.Add(new OptionData(s)); }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] float m_VerticalNormalizedPosition = 1f;
        public float verticalNormalizedPosition { get => m_VerticalNormalizedPosition; set => m_VerticalNormalizedPosition = Math.Clamp(value, 0f, 1f); }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        [SerializeField] RectOffset m_Padding = new RectOffset();
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] Vector2 m_Spacing;
        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
    }

    public class LayoutElement : MonoBehaviour
    {
        [SerializeField] float m_MinWidth = -1f;
        public float minWidth { get => m_MinWidth; set => m_MinWidth = value; }
    }

    public static class LayoutRebuilder
    {
        /// No layout engine here, so there is nothing to rebuild.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        [SerializeField] AspectMode m_AspectMode;
        [SerializeField] float m_AspectRatio = 1f;
        public AspectMode aspectMode { get => m_AspectMode; set => m_AspectMode = value; }
        public float aspectRatio { get => m_AspectRatio; set => m_AspectRatio = value; }
    }
}
