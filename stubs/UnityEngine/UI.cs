// Stand-in for part of the Unity engine's UI (events, event system, UI controls, TextMesh Pro), not
// Unity: no drawing and no UI raycaster; the host delivers pointer events to named objects.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped and only position is kept; Unity's event data keeps
        /// it and also records which button was pressed.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>
    /// current is the first enabled event system. There is no UI raycaster here, so the pointer is
    /// never over a UI object and RaycastAll finds nothing.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        private void OnEnable() => systems.Add(this);

        private void OnDisable() => systems.Remove(this);

        public bool IsPointerOverGameObject() => false;

        public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
        {
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    /// <summary>
    /// WorldToScreenPoint ignores its camera argument here, while Unity projects the point through
    /// the camera whenever one is given.
    /// </summary>
    public static class RectTransformUtility
    {
        /// <summary>
        /// Without a camera (a screen-space canvas) the world position is the screen position.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>
    /// What the pointer can hit: an enabled graphic on an active object.
    /// </summary>
    public class Graphic : Behaviour
    {
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public Color color { get => m_Color; set => m_Color = value; }

        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class LayoutElement : Behaviour
    {
        [SerializeField] private bool m_IgnoreLayout;

        public bool ignoreLayout { get => m_IgnoreLayout; set => m_IgnoreLayout = value; }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// Raises onClick for every click; Unity's Button ignores buttons other than the left one,
        /// and clicks while it is inactive or not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    /// <summary>
    /// value stays in 0..1; a change raises onValueChanged.
    /// </summary>
    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;

        public SliderEvent onValueChanged { get; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                // Unity clamps to minValue..maxValue instead, which is 0..1 only by default, and
                // can round to whole numbers.
                float clamped = Mathf.Clamp01(value);
                if (clamped != m_Value)
                {
                    m_Value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (value != m_IsOn)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Scrollbar : Behaviour
    {
        [SerializeField] private float m_Value;

        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.Events;

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private Color m_fontColor = Color.white;

        public string text { get => m_text; set => m_text = value; }

        public Color color { get => m_fontColor; set => m_fontColor = value; }
    }

    /// <summary>
    /// value is the selected option's index, -1 for none (a dropdown showing its placeholder); a
    /// change raises onValueChanged.
    /// </summary>
    public class TMP_Dropdown : Behaviour
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text { get => m_Text; set => m_Text = value; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;

        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        public List<OptionData> options { get => m_Options; set => m_Options = value; }

        public int value
        {
            get => m_Value;
            set
            {
                int clamped = Math.Clamp(value, -1, m_Options.Count - 1);
                if (clamped != m_Value)
                {
                    m_Value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        public void ClearOptions() => m_Options.Clear();

        public void AddOptions(List<OptionData> options) => m_Options.AddRange(options);

        /// <summary>
        /// Does nothing here; in TextMesh Pro it updates the caption to show the selected option.
        /// </summary>
        public void RefreshShownValue()
        {
        }
    }
}
