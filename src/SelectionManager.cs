using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level selection: stores the chosen level index and loads scenes by name.
/// </summary>
public class SelectionManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadScene(string index)
    {
        SceneManager.LoadScene(index);
    }

    /// <summary>
    /// Must run before the level scene loads, as LevelManager reads the index in Awake.
    /// </summary>
    public void SetLevelNumber(int level)
    {
        LevelManager.currentLevel = level;
    }

}
