// Stand-in for the Unity engine (not Unity itself): the UI components and the event-system types
// that the scripts use.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic { }

    public class RawImage : Graphic { }

    public class InputField : Behaviour
    {
        string m_Text = "";
        /// Shows the field's text.
        public Text textComponent;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
            }
        }
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        int m_Value;
        public Text captionText;
        public List<OptionData> options = new List<OptionData>();

        /// Clamped to the options and shown in captionText; ignored while there are no options.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (options.Count == 0) return;
                m_Value = value < 0 ? 0 : value >= options.Count ? options.Count - 1 : value;
                RefreshShownValue();
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        void RefreshShownValue()
        {
            if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text : "";
        }
    }

    /// <summary>
    /// Here normalizedPosition is a plain field that reads no content or viewport and moves
    /// nothing; in Unity it is computed from them, and setting it scrolls the content.
    /// </summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        /// 0 is the bottom, 1 the top.
        public Vector2 normalizedPosition = new Vector2(0f, 1f);
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject { get; set; }
    }

    public interface IUpdateSelectedHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
