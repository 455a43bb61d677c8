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
        string toStr = newD.ToString() ?? "";
        string toStr2 = newLD.ToString() ?? "";
        string toStr3 = newLifeD.ToString() ?? "";
        System.IO.File.WriteAllText(Application.dataPath + "/totalDeaths.txt", toStr);
        System.IO.File.WriteAllText(Application.dataPath + "/levelDeaths.txt", toStr2);
        System.IO.File.WriteAllText(Application.dataPath + "/lifeTimeDeaths.txt", toStr3);
    }

    // load new value of deaths reading file as int, rather than a string
    public void Load()
    {
        // All three files must exist and hold a plain integer, or reading or int.Parse throws.
        string Str = System.IO.File.ReadAllText(Application.dataPath + "/totalDeaths.txt");  // Load total deaths
        newDeaths = int.Parse(Str);

        string Str2 = System.IO.File.ReadAllText(Application.dataPath + "/levelDeaths.txt");  // Load level deaths
        newLevelDeaths = int.Parse(Str2);

        string Str3 = System.IO.File.ReadAllText(Application.dataPath + "/lifeTimeDeaths.txt"); // Load the lifetime deaths
        lifeTimeDeaths = int.Parse(Str3);
    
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
        int temp = 0;
        string temp2 = temp.ToString() ?? "";
        // Writing "0" keeps the file parseable for the next Load.
        System.IO.File.WriteAllText(Application.dataPath + "/levelDeaths.txt", temp2);
    }

    public void ResetTotalDeaths()
    {
        int temp = 0;
        string temp2 = temp.ToString() ?? "";
        System.IO.File.WriteAllText(Application.dataPath + "/totalDeaths.txt", temp2);
    }

    public int getLifeTimeDeaths()
    {
        Load();
        return lifeTimeDeaths;
    }

}
