// Stand-in for the Unity engine: the UI slider, the TextMesh Pro text and scene management.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            // No onValueChanged event fires, unlike Unity.
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string next;
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
