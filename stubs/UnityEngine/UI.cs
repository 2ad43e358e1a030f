// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): nothing is drawn; the host taps
// buttons and toggles by calling their events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action _call)
        {
            listeners.Add(_call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> _call)
        {
            listeners.Add(_call);
        }

        public void Invoke(T0 _arg0)
        {
            foreach (Action<T0> call in listeners.ToArray())
                call(_arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool value;

        /// <summary>A change fires onValueChanged.</summary>
        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>Its toggles are the ones below it.</summary>
    public class ToggleGroup : Behaviour
    {
        public void SetAllTogglesOff()
        {
            // Passing true turns off toggles on inactive objects too. Unity instead turns off the
            // toggles registered with the group through their group property, wherever they sit.
            foreach (Toggle toggle in GetComponentsInChildren<Toggle>(true))
                toggle.isOn = false;
        }
    }
}
