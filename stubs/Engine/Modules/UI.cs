// Stand-in for Unity's UI modules (UnityEngine.UI, UnityEngine.EventSystems), TextMeshPro (TMPro) and scene loading:
// components that hold what the scripts set, so the host can show it. Nothing is drawn.

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public bool supportRichText { get; set; } = true;

        // No font here: a fixed width a character.
        public float preferredWidth { get { return text.Length * 20f; } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public Image image
        {
            get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public int pixelDragThreshold { get; set; }
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineLoop.CurrentScene };
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName)
        {
            EngineLoop.RequestSceneLoad(sceneName);
        }
    }
}
