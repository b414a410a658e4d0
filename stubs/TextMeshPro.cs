// Stand-in for TextMeshPro (namespace TMPro): labels, input fields and font assets hold their text,
// font, colour and size; nothing is drawn.
using UnityEngine;
using UnityEngine.EventSystems;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
    }

    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public TMP_FontAsset font;
        public Color color = Color.white;
        public float fontSize = 36;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private TMP_FontAsset m_FontAsset;
        [SerializeField] private float m_PointSize = 36;
        private TMP_Text m_TextComponent;

        /// <summary>The label that shows the field's text, made with the field when the scene gives none.</summary>
        public TMP_Text textComponent
        {
            get { return m_TextComponent ??= new TextMeshProUGUI { text = m_Text, font = m_FontAsset, fontSize = m_PointSize }; }
            set { m_TextComponent = value; }
        }

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; textComponent.text = m_Text; }
        }

        public TMP_FontAsset fontAsset
        {
            get { return m_FontAsset; }
            set { m_FontAsset = value; textComponent.font = value; }
        }

        public float pointSize
        {
            get { return m_PointSize; }
            set { m_PointSize = value; textComponent.fontSize = value; }
        }

        /// <summary>Makes this field the event system's selected object.</summary>
        public void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}
