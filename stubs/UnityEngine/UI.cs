// Stand-in for the Unity engine, not Unity itself: the UI components and scene loading that the
// game's scripts call; the host hands in a builder for each scene.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine
{
    /// <summary>Loading reaches exactly 0.9 and waits there until activation is allowed.</summary>
    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build's scenes by index: each one's name and the host's builder for it.</summary>
        public static (string name, Action build)[] scenes;
        static int pending = -1;
        static AsyncOperation loading;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(scenes, s => s.name == sceneName);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation { scene = sceneBuildIndex };

        /// <summary>Closes the open scene and builds the one of that index.</summary>
        public static void Open(int sceneBuildIndex)
        {
            Engine.Clear();
            pending = -1;
            loading = null;
            Application.loadedLevel = sceneBuildIndex;
            scenes[sceneBuildIndex].build();
        }

        internal static void EndFrame()
        {
            if (loading != null && loading.progress == 0.9f && loading.allowSceneActivation)
            {
                loading.progress = 1;
                loading.isDone = true;
                pending = loading.scene;
            }
            else if (loading != null)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            if (pending >= 0)
            {
                Open(pending);
            }
        }
    }
}
