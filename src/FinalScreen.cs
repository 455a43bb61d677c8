/*
 * Shows the run's total deaths and lets Escape start a fresh run. The count is re-read from the
 * save files every frame. Escape zeroes the total file, loads the Menu scene and frees the cursor.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class FinalScreen : MonoBehaviour
{
    public Transform player;
    public TMP_Text scoreText;
    public SaveManager saveManager;
    string deaths;

    public GameManager GameManager;

    void Awake()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // getNewTDeaths calls Load, so this reads the save files from disk once per frame.
        scoreText.SetText("Across All Levels You Died " + saveManager.getNewTDeaths().ToString() + " Times!");
    if (Input.GetKeyDown(KeyCode.Escape))
    {
        saveManager.ResetTotalDeaths();
        SceneManager.LoadScene("Menu");
        Cursor.lockState = CursorLockMode.None;
    }
    }
}
