// A stand-in for the Unity engine's UI, which is not to be had here: texts, images and buttons
// that a pointer click, made by the start, sets off.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text { get; set; }
    }

    public class RawImage : Component
    {
        public Texture texture { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Component
    {
        public Sprite overrideSprite { get; set; }
    }

    public class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public Image image => GetComponent<Image>();

        // A pointer click: taken only on an active object whose CanvasGroups, on it and above it, all take clicks.
        public bool Click()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !(group.interactable && group.blocksRaycasts))
                    return false;
            }
            if (!gameObject.activeInHierarchy)
                return false;
            onClick.Invoke();
            return true;
        }
    }
}
