/*
 * Seeds saved game values on first launch, turns both sound flags on, then loads build scene 1
 * after five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {
	// Use this for initialization
	void Start () {

        // The launch flag is set first, so these starting counts are written only once.
        if (!MyPrefs.GetBool(MyConstants.KEY_APP_IS_LAUNCHED_FIRST_TIME))
        {
            MyPrefs.SetBool(MyConstants.KEY_APP_IS_LAUNCHED_FIRST_TIME, true);
            Debug.Log("FirstTime");

            MyPrefs.SetInt("LevelStar0", 3);
            MyPrefs.SetInt(MyConstants.MYCURRENT_COINSCOUNT, 0);
            MyPrefs.SetInt(MyConstants.MYCURRENT_BASKETSCOUNT, 25);
            MyPrefs.SetInt(MyConstants.MYCURRENT_ROBOTSCOUNT, 5);
            MyPrefs.SetInt(MyConstants.MYCURRENT_CANDIESCOUNT,5);
        }

        // Runs on every launch, so sound is switched on at each start.
        MyPrefs.SetBool(MyConstants.KEY_BGSOUND,true);
        MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, true);
        StartCoroutine(SplashAnimE());
	}

    IEnumerator SplashAnimE()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadSceneAsync(1);
    }
}
