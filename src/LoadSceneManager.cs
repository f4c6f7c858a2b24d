using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loader for buttons; stops the Exit coroutine first when one is assigned.
/// </summary>
public class LoadSceneManager : MonoBehaviour {

    public Exit exitScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The name is passed straight to SceneManager, so it is a scene name or path, not a build
    /// index.
    /// </summary>
    public void LoadScene(string index)
    {
        if (exitScript)
        {
            exitScript.StopIEnum();
        }

	    SceneManager.LoadScene(index);
    }
}
