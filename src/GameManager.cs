/*
 * Decides how a level ends and keeps the death counters in step with SaveManager's files. A death
 * through EndGame saves, raises both counters from freshly loaded values, then restarts the scene
 * after a delay and saves again. Reaching the end through CompleteLevel saves, shows the
 * completion UI and waits for any key to load the next scene. The shared gameEnded flag lets only
 * the first outcome run in each scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    bool gameEnded= false;
    bool levelComplete = false;
    public GameObject completeLevelUI;

    float delayStart = 1f;

    int lDeaths;
    int tDeaths;

    
    public SaveManager saveManager;

    void Awake()
    {
        // Load has to come first because getNewLDeaths returns the cached value without reading
        // the files.
        saveManager.Load();
        lDeaths = saveManager.getNewLDeaths();
        tDeaths = saveManager.getNewTDeaths();
    }

    public void CompleteLevel() {
        if(gameEnded == false){
        saveManager.SaveDeaths();
        completeLevelUI.SetActive(true);
        gameEnded = true;
        levelComplete = true;
        }
        // This sits outside the guard, so the player is stopped on every call, even when gameEnded
        // is already set.
        FindObjectOfType<PlayerMvmnt>().setSpeed(0f);
    }

    public void EndGame()
    {
        if(gameEnded == false)
        {
            gameEnded = true;
            saveManager.SaveDeaths();
            IncreaseDeaths();

            // Restart saves again, writing the raised counts once the one-second delay has passed.
            Invoke("Restart", delayStart);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(levelComplete)
        {
            if(Input.anyKeyDown)
            {
                NextLevel();
            }

        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press schedules its own LoadMenu half a second later.
            Invoke("LoadMenu", 0.5f);

        }

        if (SceneManager.GetActiveScene().buildIndex == 0) // check if we are in the menu scene
        {
            Cursor.visible = true;
        }
        else if (SceneManager.GetActiveScene().buildIndex != 0) // check if we are not in the menu scene
        {
            Cursor.visible = false;
        }
    }

    void NextLevel()
    {
        // Reset Counter
        saveManager.ResetLevelDeaths();
        // This loads the scene that follows the current one in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    void Restart()
    {
        // Load Most Recent Level & Save
        saveManager.SaveDeaths();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void LoadMenu()
    {
        // Saves Data
        saveManager.SaveDeaths();
        saveManager.ResetLevelDeaths();
        SceneManager.LoadScene("Menu");
        Cursor.lockState = CursorLockMode.None;
    }

    public void IncreaseDeaths()
    {
        saveManager.Load();
        // Example: files holding a total of 4 and a level count of 1 give tDeaths 5 and lDeaths 2.
        // The next save then adds the difference of 1 to the lifetime count.
        lDeaths = saveManager.getNewLDeaths() + 1;
        tDeaths = saveManager.getNewTDeaths() + 1;
    }

    public int getLDeaths()
    {
        return lDeaths;
    }

    public int getTDeaths()
    {
        return tDeaths;
    }
}
