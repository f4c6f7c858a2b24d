/*
 * Static PlayerPrefs wrappers, plus a helper that builds a file path beside the app's data folder.
 */
using UnityEngine;
using System.IO;

public class MyUtils : MonoBehaviour {

    public static void SetInt (string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt (string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetString (string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    /// <summary>
    /// Booleans are stored as ints, 1 for true and 0 for false, so they share the int key space.
    /// </summary>
    public static void SetBool (string key, bool value)
    {
        if(value)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }
    
    public static bool GetBool( string key)
    {
        // Only exactly 1 reads as true; a missing key gives PlayerPrefs' default of 0 and so
        // false.
        int flag = PlayerPrefs.GetInt(key);
        if (flag == 1)
            return true;
        
        return false;
    }

    /// <summary>
    /// Each branch cuts a platform path at its last '/' and joins filename; for example, a dataPath
    /// of "/a/b/Game_Data" gives "/a/b/file.txt". On iPhone, five trailing characters are dropped
    /// first and a Documents folder is added.
    /// </summary>
    public static string pathForDocumentsFile (string filename)
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path  = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }else if(Application.platform == RuntimePlatform.Android)
        {
            string path  = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }

        string dataPath  = Application.dataPath;
        dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
        return Path.Combine(dataPath, filename);
    }

}
