using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class SaveManager : MonoBehaviour
{
    public GameManager GameManager;
    int newDeaths;
    int newLevelDeaths;
    int lifeTimeDeaths;
    public void SaveDeaths()
    {
        int newD = GameManager.getTDeaths();
        int newLD = GameManager.getLDeaths();
        // Lifetime grows by what the run total gained since the last Load, so it never drops.
        int newLifeD = lifeTimeDeaths + newD - newDeaths;
        System.IO.File.WriteAllText(Application.dataPath + "/totalDeaths.txt", newD.ToString());
        System.IO.File.WriteAllText(Application.dataPath + "/levelDeaths.txt", newLD.ToString());
        System.IO.File.WriteAllText(Application.dataPath + "/lifeTimeDeaths.txt", newLifeD.ToString());
    }

    // load new value of deaths reading file as int, rather than a string
    public void Load()
    {
        // All three files must exist and hold a plain integer, or reading or int.Parse throws.
        newDeaths = int.Parse(System.IO.File.ReadAllText(Application.dataPath + "/totalDeaths.txt"));  // Load total deaths

        newLevelDeaths = int.Parse(System.IO.File.ReadAllText(Application.dataPath + "/levelDeaths.txt"));  // Load level deaths

        lifeTimeDeaths = int.Parse(System.IO.File.ReadAllText(Application.dataPath + "/lifeTimeDeaths.txt")); // Load the lifetime deaths
    
    }

    public int getNewTDeaths()
    {
        // Rereads the files, so the value reflects the last save, not unsaved deaths.
        Load();
        return newDeaths;
    }

    /// <summary>
    /// Returns what the last Load read, without rereading.
    /// </summary>
    public int getNewLDeaths() {  return newLevelDeaths;  }

    public void ResetLevelDeaths()
    {
        // Writing "0" keeps the file parseable for the next Load.
        System.IO.File.WriteAllText(Application.dataPath + "/levelDeaths.txt", "0");
    }

    public void ResetTotalDeaths()
    {
        System.IO.File.WriteAllText(Application.dataPath + "/totalDeaths.txt", "0");
    }

    public int getLifeTimeDeaths()
    {
        Load();
        return lifeTimeDeaths;
    }

}
