// Stand-in for Unity's UI parts: UnityEngine.UI (Image, Button, SpriteState, Toggle,
// GridLayoutGroup), UnityEngine.EventSystems (EventSystem, pointer clicks) and
// UnityEngine.Video (VideoPlayer). They hold what a screen would show; nothing is drawn.
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
    }

    public class Button : MonoBehaviour
    {
        public SpriteState spriteState;
        public bool interactable = true;

        /// <summary>The Image on the button's own object.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 spacing;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        internal static EventSystem Current;
        private GameObject selected;

        /// <summary>The scene's event system, made on first use.</summary>
        public static EventSystem current
        {
            get
            {
                if (Current == null)
                {
                    Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return Current;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            this.selected = selected;
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : MonoBehaviour
    {
        [SerializeField] private string m_Url;
        public bool isLooping;
        private bool prepared;

        /// <summary>A new url must be prepared again.</summary>
        public string url
        {
            get { return m_Url; }
            set { m_Url = value; prepared = false; }
        }

        public void Prepare()
        {
            prepared = true;
        }

        /// <summary>Prepared, and a file stands at the url.</summary>
        public bool isPrepared { get { return prepared && !string.IsNullOrEmpty(m_Url) && File.Exists(m_Url); } }
    }
}
