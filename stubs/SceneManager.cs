// The engine's stand-in: scenes by build index and name, loaded at the end of the frame.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
    public string name;
}

public static class SceneManager
{
    public static Scene GetActiveScene()
    {
        return new Scene { buildIndex = Engine.Active, name = Engine.Scenes[Engine.Active].name };
    }

    public static void LoadScene(int sceneBuildIndex)
    {
        Engine.Pending = sceneBuildIndex;
    }

    public static void LoadScene(string sceneName)
    {
        Engine.Pending = Engine.Scenes.FindIndex(s => s.name == sceneName);
    }
}
