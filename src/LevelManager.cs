using UnityEngine;

/// <summary>
/// Chooses the current level's info once per scene load from the static index set on the selection
/// screen.
/// </summary>
public class LevelManager : MonoBehaviour {

    /// <summary>
    /// Static so it survives scene loads; SelectionManager.SetLevelNumber writes it before the
    /// level scene loads.
    /// </summary>
    public static int currentLevel = 0;
    public LevelInfo[] levelInfo;
    public LevelInfo currentLevelInfo;


    void Awake()
    {
        // The index must lie within levelInfo, or Awake throws and no level info is set.
        currentLevelInfo = levelInfo[currentLevel];
        // The inspector value is overwritten: every customer needs one basket, so ten customers
        // require ten baskets.
        currentLevelInfo.requiredBaskets = currentLevelInfo.totalCustomerCount;
    }

    // Use this for initialization
    void Start () 
    {


    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
