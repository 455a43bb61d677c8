/*
 * Holds the menu button handlers. Each handler loads a scene, either by name or as the next build
 * index, or quits the application. Named levels load only if those scene names are included in the
 * build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{


    public void PlayGame()
    {
        // From the scene at build index 0, this loads index 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void QuitGame()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

    public void PlayLevel1()
    {
        SceneManager.LoadScene("Level 1");
    }
    public void PlayLevel2()
    {
        SceneManager.LoadScene("Level 2");
    }
    public void PlayLevel3()
    {
        SceneManager.LoadScene("Level 3");
    }
    public void PlayLevel4()
    {
        SceneManager.LoadScene("Level 4");
    }
    public void PlayLevel5()
    {
        SceneManager.LoadScene("Level 5");
    }


}
