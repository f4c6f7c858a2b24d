/*
 * Holds one level's settings; Unity serializes it so LevelManager can keep an Inspector-edited
 * array and pick an entry by currentLevel.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public int levelNumber;
    public int totalOrderCount;
    public int totalCustomerCount;
    public int timePerOrder;
    public int coinsPerOrder;
    /// <summary>
    /// LevelManager.Awake overwrites this with totalCustomerCount.
    /// </summary>
    public int requiredBaskets;
    public int numberOfCustomersMustBeServed;
    public int coinsToEarn;
    public int likesToEarn;
    public int orderToServe;
    public bool[] levelTargets;
    public int levelTargetsCount;
    public int[] categoriesAvailable;
    public bool isCreditAvailable;
    public bool isMobileAvailable;
    [TextArea]
    public string levelString;
}
