// A plain stand-in for the Unity engine: scenes, UI images and texts.
using System;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        private static Scene active;
        public static Action<int> builder; // set by the host, as scene files are not written

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.Destroy(go);
            active = new Scene(sceneBuildIndex);
            builder(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
