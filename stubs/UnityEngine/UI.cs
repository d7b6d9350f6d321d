// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// they hold what is set; nothing is drawn.
using System;
using UnityStandIn;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>Runs from 0 to 1; a change of value fires onValueChanged.</summary>
    public class Slider : Behaviour
    {
        public Action onValueChanged;
        float _value;

        public float value
        {
            get => _value;
            set
            {
                value = Math.Clamp(value, 0, 1);
                if (value == _value) return;
                _value = value;
                onValueChanged?.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame; an unregistered name is an error.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
