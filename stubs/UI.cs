// Stand-in for Unity's UI: Canvas, CanvasGroup, the UnityEngine.UI components the game touches
// (Text, Image, RawImage, InputField, Button, CanvasScaler) and EventSystem. Nothing is rendered.
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            // Nothing presses a button here (the host sends the click's method by name), so the
            // listeners are never called.
            public void AddListener(Action call)
            {
            }
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(750, 1334);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem current_;

        public static EventSystem current => current_ ??= new EventSystem();

        // Nothing is rendered, so the pointer is never over UI.
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
