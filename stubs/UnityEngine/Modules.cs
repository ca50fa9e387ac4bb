// A plain stand-in for the Unity engine, not Unity's code: its events, UI, audio, event system,
// scene management and TextMesh Pro parts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // A click of the host's: only an active, interactable button answers
        public void Click()
        {
            if (gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                // Any value is taken without clamping, since this stub has no minValue or
                // maxValue. Unity's Slider clamps to that range before invoking onValueChanged.
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : UnityEngine.Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Every name is accepted and stored, where Unity returns false for a parameter the
            // mixer does not expose.
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;
        public static Scene GetActiveScene() => active;

        // Everything not kept by DontDestroyOnLoad goes; the scene is built, then woken as a whole
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded: it has not been added to the build.");
                return;
            }
            foreach (GameObject gameObject in Engine.objects.ToList())
            {
                if (gameObject.transform.parent is null && !gameObject.kept)
                {
                    UnityEngine.Object.Destroy(gameObject);
                }
            }
            active = new Scene { name = sceneName };
            Engine.building = true;
            try
            {
                // The scene is built at once inside the call, where Unity's LoadScene completes
                // the load in the next frame.
                build();
            }
            finally
            {
                Engine.building = false;
            }
            Engine.Wake();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
