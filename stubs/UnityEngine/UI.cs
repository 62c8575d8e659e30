// Stand-in for Unity's UI (Graphic, Image, Button, CanvasScaler) and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new();

        // Those a scene builder adds, as Unity's persistent listeners: only these are cloned.
        private readonly List<UnityAction> persistent = new();

        public void AddListener(UnityAction _call)
        {
            listeners.Add(_call);
            if (EngineHost.loading) persistent.Add(_call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }

        // Listeners on a cloned object point at its clone.
        internal UnityEvent copyWith(Dictionary<Object, Object> _map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (UnityAction listener in persistent)
            {
                UnityAction mapped = listener.Target is Object target && _map.TryGetValue(target, out Object clone)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), clone, listener.Method) : listener;
                copy.listeners.Add(mapped);
                copy.persistent.Add(mapped);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// Null unless the object's transform was made a RectTransform, whereas Unity adds a
        /// RectTransform whenever a Graphic is added.
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new();
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new(800f, 600f);
    }
}
