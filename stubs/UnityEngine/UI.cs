// Stand-in for Unity's UI components and UnityEvent (not the engine; plain behaviour for the game's scripts, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        // Calls the listeners in the order they were added; a listener added meanwhile waits for the next call.
        public void Invoke()
        {
            // Only listeners from AddListener are called, since this stub keeps no persistent
            // listeners, while Unity's UnityEvent also calls those set in the Inspector.
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        // Kept within 0..1.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float min, max = 1f, current;

        public float minValue
        {
            get { return min; }
            set { min = value; current = Mathf.Clamp(current, min, max); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; current = Mathf.Clamp(current, min, max); }
        }

        // Kept within minValue..maxValue.
        public float value
        {
            get { return current; }
            // No onValueChanged event fires here, unlike Unity's Slider, which raises one when the
            // value changes.
            set { current = Mathf.Clamp(value, min, max); }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
