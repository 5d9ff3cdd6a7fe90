// Stand-in for Unity's UI components (UnityEngine.UI): they keep what the scripts set, and the
// button and slider events call their listeners as the player's taps and drags would.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        public override string ToString()
        {
            return "text \"" + text + "\"";
        }
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite overrideSprite;

        public override string ToString()
        {
            return "fillAmount " + fillAmount.ToString(CultureInfo.InvariantCulture) + ", overrideSprite " + (overrideSprite == null ? "none" : overrideSprite.name);
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }

        /// <summary>A copy gets its own click event, without the listeners added to the original.</summary>
        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        public override string ToString()
        {
            return "interactable " + interactable;
        }
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        private float current;

        public class SliderEvent
        {
            internal readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call)
            {
                listeners.Add(call);
            }

            /// <summary>Whether one of the listeners is the method of that name.</summary>
            public bool Calls(string methodName)
            {
                return listeners.Exists(l => l.Method.Name == methodName);
            }
        }

        /// <summary>Kept between minValue and maxValue; a change calls the listeners, as a drag does.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current)
                    return;
                current = clamped;
                foreach (Action<float> call in onValueChanged.listeners.ToArray())
                    call(clamped);
            }
        }

        public override string ToString()
        {
            return "value " + value.ToString(CultureInfo.InvariantCulture) + " (" + minValue.ToString(CultureInfo.InvariantCulture) + " to " + maxValue.ToString(CultureInfo.InvariantCulture) + ")";
        }
    }
}
