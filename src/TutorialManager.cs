/*
 * Steps through tutorial pop-ups on key presses, showing only the one at popUpIndex. While the
 * first pop-up shows, player speed is held at zero. The second key press sets the speed to 3000
 * and moves to the third entry. After that, nothing advances the index further.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] popUps;
    public int popUpIndex = 0;

    public PlayerMvmnt movement;

    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // Time.timeScale carries over between scene loads, so this undoes slow motion such as the
        // 0.4 set in shatter.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < popUps.Length; i++)
        {
            if(i == popUpIndex)
            {
                // If popUpIndex is past the end of the array, every pop-up stays hidden.
                popUps[i].SetActive(true);
            }
            else
            {
                popUps[i].SetActive(false);
            }
        }

        if(popUpIndex == 0)
        {
            // This is reapplied every frame, overriding the forward speed the player would
            // otherwise start with.
            movement.setSpeed(0f);

            if (Input.anyKeyDown)
            {
                popUpIndex += 1;
            }
        }
        else if(popUpIndex == 1)
        {
            if (Input.anyKeyDown)
            {
                popUpIndex += 1;
                movement.setSpeed(3000f);
            }
        }

        

    }
}
