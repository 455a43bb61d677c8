/*
 * Shows the current level's death count from GameManager every frame. The value rises after a
 * death once IncreaseDeaths has run.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Score : MonoBehaviour
{
    public Transform player;
    public TMP_Text scoreText;
    public GameManager gameManager;
    string deaths;

    void Awake()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
    // This reads GameManager's cached count, not the save files.
    scoreText.SetText(gameManager.getLDeaths().ToString());
    }
    
}
