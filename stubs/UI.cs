// A stand-in for the Unity engine: the UI, TextMesh Pro text, events and pointer handlers that the
// scripts use.
namespace UnityEngine
{
    /// <summary>
    /// Imitates UI, text, event and pointer types.
    /// </summary>
    public class Sprite : Object { }

    public class Material : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call) { _calls += call; }

        public void Invoke() { _calls?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        /// <summary>
        /// Reads null when unset, unlike Unity, whose Image then gives a default material.
        /// </summary>
        public Material material;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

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
