// Stand-in for Unity's SceneManager, uGUI's Button and TextMeshPro, not their code: what the scripts call.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pending = sceneName;
            return Engine.loading = new AsyncOperation();
        }
    }

    /// <summary>
    /// An empty struct here; Unity's Scene carries the loaded scene's name, path and build index.
    /// </summary>
    public struct Scene
    {
    }

    public enum LoadSceneMode
    {
        Single
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Canvas canvas = new();
    }
}
