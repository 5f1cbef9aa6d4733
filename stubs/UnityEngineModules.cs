// Part of the plain stand-in for the Unity engine: scene loading and the UI text.

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The scenes' builders by build index; the start adds level 0.
        public static System.Collections.Generic.List<System.Action> scenes = new();
        internal static int? loading;
        public static void LoadScene(int sceneBuildIndex) => loading = sceneBuildIndex;
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }
}
