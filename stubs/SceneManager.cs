// Stand-in for the engine's scene loading: keeps the name of the scene asked for.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string loadedScene;
    public static void LoadScene(string name) => loadedScene = name;
}
