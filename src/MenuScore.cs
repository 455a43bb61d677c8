/*
 * Shows the lifetime death count on this object's text each frame. It takes the value from
 * SaveManager, which re-reads the save files on every call.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class MenuScore : MonoBehaviour
{
    public Transform player;
    public TMP_Text scoreText;
    public SaveManager saveManager;
    string deaths;
    void Awake()
    {
        // This replaces any inspector-assigned text with the component on this same object.
        scoreText = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.SetText("You Have Died: " + saveManager.getLifeTimeDeaths().ToString() + " Times!");

    }
}
