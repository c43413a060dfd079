// Stand-in for the Unity engine's scene loading.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;

    public static void LoadScene(string sceneName) => Engine.load = Engine.scenes.FindIndex(s => s.name == sceneName);
}
