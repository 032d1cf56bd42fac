// Stand-in for the engine's UI, event system and immediate-mode GUI: nothing is drawn, clicks come from the host's mouse.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A control is clicked in the frame the left mouse button goes down inside it.</summary>
    public static class GUI
    {
        public static Color color = Color.white;

        public static void Box(Rect position, string text) { }

        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(Input.mousePosition);

        /// <summary>Follows the mouse x while the left button is held inside it.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!Input.GetMouseButton(0) || !position.Contains(Input.mousePosition)) return value;
            return leftValue + (rightValue - leftValue) * Mathf.Clamp((Input.mousePosition.x - position.x) / position.width, 0, 1);
        }
    }

    /// <summary>Places controls one under another from the top left, each 300 wide and 20 high.</summary>
    public static class GUILayout
    {
        internal static float top;

        static Rect Next()
        {
            top += 20;
            return new Rect(0, top - 20, 300, 20);
        }

        public static bool Button(string text) => GUI.Button(Next(), text);
        public static void Label(string text) => Next();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue;
        public float maxValue = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled);

        /// <summary>The stand-in draws no UI, so the pointer is never over it.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}
