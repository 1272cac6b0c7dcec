// Stand-in for Unity's UI, written for this project: texts, images, buttons and dropdowns, with
// alpha fades on the simulated clock. A Text shown or changed while enabled is written as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float from = 1, to = 1, duration;
        double start;

        public void SetAlpha(float alpha)
        {
            from = to = alpha;
            duration = 0;
        }

        public float GetAlpha()
        {
            double done = duration <= 0 ? 1 : Math.Min(1, (Engine.time - start) / duration);
            return (float)(from + (to - from) * done);
        }

        internal void Fade(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            start = Engine.time;
            duration = seconds;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        /// <summary>
        /// ignoreTimeScale is ignored: the fade always runs on Engine.time, while Unity uses
        /// unscaled time when it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        string shown = "";
        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Show();
            }
        }
        internal override void EnabledChanged() => Show();

        void Show()
        {
            if (enabled && shown != "" && gameObject.activeInHierarchy && Engine.Live(gameObject)) Engine.Say("text", shown);
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Dropdown : Behaviour
    {
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>Setting a new value invokes onValueChanged.</summary>
        public int value
        {
            get => current;
            set
            {
                // Unity's Dropdown clamps the value to its option count; this stub has no options
                // and stores any number.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
