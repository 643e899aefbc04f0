// Stand-in for the Unity engine: the components, input, time and attributes that the scripts use.
// What a player would see or hear change is printed as one console line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => Engine.Say(gameObject.name + " plays " + stateName);

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A sound plays until it is stopped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Say("sound " + clip.name + " starts");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Engine.Say("sound " + clip.name + " stops");
            }
            isPlaying = false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;

        /// <summary>
        /// The object moves at once here; Unity's Rigidbody.MovePosition takes effect at the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>
    /// A box around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Renderer : Component
    {
        private Material instance;

        public Material material => instance ??= new Material { name = gameObject.name };
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        private readonly HashSet<string> keywords = new HashSet<string>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void EnableKeyword(string keyword)
        {
            if (keywords.Add(keyword))
            {
                Engine.Say(name + " " + keyword + " on");
            }
        }

        public void DisableKeyword(string keyword)
        {
            if (keywords.Remove(keyword))
            {
                Engine.Say(name + " " + keyword + " off");
            }
        }

        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

        public void SetColor(string property, Color value) => colors[property] = value;

        public Color GetColor(string property) => colors.TryGetValue(property, out Color value) ? value : default;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        E,
        Escape,
        Mouse0
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Contains(key);

        /// <summary>
        /// The held value is returned as is; Unity's GetAxis smooths keyboard input toward it over
        /// several frames, so here GetAxis and GetAxisRaw give the same value.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        /// <summary>
        /// Only button 0 can be down here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Say(message.ToString());
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Say("quit");
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Say(gameObject.name + " text " + value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.PlayerLoop
{
    // CameraFollow names this namespace and uses nothing in it; a namespace exists only through a type.
    public struct Initialization
    {
    }
}
