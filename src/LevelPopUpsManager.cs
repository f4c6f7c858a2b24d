using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives the in-level popups: level start, patience upgrade, store, pause, settings and the result
/// screen with ticks, stars and coins.
/// </summary>
public class LevelPopUpsManager : MonoBehaviour {


    public GamePlayManager gp_Manager;

    public GameObject levelStartPopUp;
    public Text levelStartText;
    public Text levelNumberText;
    public Text basketsCountTextAtLevelStart;
    public Text robotsCountTextAtLevelStart;
    public Text candiesCountTextAtLevelStart;

    public GameObject patiencePopUp;
    public GameObject candiesRequiredPopUp;

    public GameObject levelCompletePopUp;
    public Text levelCompleteText;
    public Text levelFailText;
    public GameObject[] stars;

    public Vector3 target1Position;
    public Vector3[] target2Positions;
    public Vector3[] target3Positions;
    public Vector3[] target4Positions;

    public GameObject[] levelTargetsOnLevelCompletePopUp;

    public Text customersCountTextAtLevelComplete;
    public Text coinsCountTextAtLevelComplete;
    public Text likesCountTextAtLevelComplete;
    public Text ordersCountTextAtLevelComplete;

    public GameObject customersTick;
    public GameObject customersCross;
    public GameObject coinsTick;
    public GameObject coinsCross;
    public GameObject likesTick;
    public GameObject likesCross;
    public GameObject ordersTick;
    public GameObject ordersCross;

    public Text levelCoinsText;
    public Text totalCoinsCountTextAtLevelComplete;
    public GameObject shineOnTotalCoins;
    public ParticleSystem coinsParticle;

    public Text bonusText1;
    public Text bonusText2;

    public GameObject levelSuccess;
    public GameObject levelFail;

    public GameObject basketRequiredPopUp;
    public Text basketRequiredText;
    public Text basketHaveText;

    public  GameObject storePopUp;
    public GameObject specialOfferPopUp;
 
    public GameObject pausePopUp;
    public GameObject settingsPopUp;

    public GameObject soundONSprite;
    public GameObject musicONSprite;


	// Use this for initialization
	void Start () 
    {
      
        // The settings icons show the saved music and effects settings.
        soundONSprite.SetActive(MyPrefs.GetBool(MyConstants.KEY_BGSOUND));
        musicONSprite.SetActive(MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND));
	}
	
	// Update is called once per frame
	void Update ()
    {
  
        // The S key shows two stars; an editor aid only, as it can raise the saved star record.
#if UNITY_EDITOR
        if (Input.GetKeyDown("s"))
        {

            EnableStarsFunction(2);
        }
#endif

    }

    /// <summary>
    /// Shown when a customer's patience runs out, offering a candy to extend it.
    /// </summary>
    public void EnablePatienceCompletePopUp()
    {
         patiencePopUp.SetActive(true);
  
    }

    /// <summary>
    /// Declining counts the customer as not served, then moves on to the next customer.
    /// </summary>
    public void NoPatienceUpgrade()
    {
        patiencePopUp.SendMessage("DisablePopUpFunction");
        GamePlayManager.isCustomerServedSuccesfully = false;
        gp_Manager.SendCustomer();
    }

    /// <summary>
    /// Spends one candy to give the waiting customer the given time; with no candies it only opens
    /// the candies-required popup and leaves the patience popup open.
    /// </summary>
    public void PatienceUpgrade(float time)
    {
        if (MyPrefs.GetInt(MyConstants.MYCURRENT_CANDIESCOUNT) >= 1)
        {
            // The stored count is lowered before the gameplay display is refreshed, so the refresh
            // reads the new value.
            MyPrefs.SetInt(MyConstants.MYCURRENT_CANDIESCOUNT, MyPrefs.GetInt(MyConstants.MYCURRENT_CANDIESCOUNT) - 1);
            gp_Manager.CheckPrefs_CandiesCount();

            if (SoundController._soundController) { SoundController._soundController.Play_CustomerPatienceIncreased(); }

            patiencePopUp.SendMessage("DisablePopUpFunction");
            gp_Manager.SetCustomerPatience(time);
        }
        else
        {
            candiesRequiredPopUp.SetActive(true);
        }
    }

    /// <summary>
    /// Targets animate in before the banner is set and the popup opened; the coroutine's first
    /// frame runs at once, so the first target is already at full size and scale zero before the
    /// popup shows.
    /// </summary>
    public void EnableLevelSuccessPopUp()
    {
        if (SoundController._soundController) { SoundController._soundController.Play_LevelComplete(); }

        EnableLevelTargetsInPopUp();
        
        EnableLevelSuccessBanner();
        levelCompletePopUp.SetActive(true);
     
    }

    public void SetLevelCompleteText(string str)
    {
        levelCompleteText.text = str;
    }

    /// <summary>
    /// Same order as the success popup; only the banner and the sound differ.
    /// </summary>
    public void EnableLevelFailPopUp()
    {

        if (SoundController._soundController) { SoundController._soundController.Play_LevelFail(); }

        EnableLevelTargetsInPopUp();
    
        EnableLevelFailBanner();
        levelCompletePopUp.SetActive(true);
    }

    public void SetLevelFailText(string str)
    {
        levelFailText.text = str;
    }

    void EnableLevelSuccessBanner()
    {
        levelSuccess.SetActive(true);
        levelFail.SetActive(false);
    }

    void EnableLevelFailBanner()
    {
        levelSuccess.SetActive(false);
        levelFail.SetActive(true);
    }

    /// <summary>
    /// The four setters below share one rule: a tick when the count reaches or passes the goal, a
    /// cross otherwise. With 5 of 5 customers it shows "5/5" with a tick.
    /// </summary>
    public void SetCustomersCountTextAtLevelComplete(int currentCustomers, int totalCustomers)
    {

        if (currentCustomers >= totalCustomers)
        {
            customersTick.SetActive(true);
            customersCross.SetActive(false);
        
        }
        else
        {
            customersTick.SetActive(false);
            customersCross.SetActive(true);
        }

        customersCountTextAtLevelComplete.text = currentCustomers + "/" + totalCustomers;
    }

    public void SetCoinsCountTextAtLevelComplete(int currentCoins, int totalCoins)
    {

        if (currentCoins >= totalCoins)
        {
            coinsTick.SetActive(true);
            coinsCross.SetActive(false);
           
        }
        else
        {
            coinsTick.SetActive(false);
            coinsCross.SetActive(true);
        }

        coinsCountTextAtLevelComplete.text = currentCoins + "/" + totalCoins;

    }

    public void SetLikesCountTextAtLevelComplete(int currentLikes, int totalLikes)
    {
        if (currentLikes >= totalLikes)
        {
            likesTick.SetActive(true);
            likesCross.SetActive(false);
        }
        else
        {
            likesTick.SetActive(false);
            likesCross.SetActive(true);
        }


        likesCountTextAtLevelComplete.text = currentLikes + "/" + totalLikes;

    }

    public void SetOrderCountTextAtLevelComplete(int currentOrders, int totalOrders)
    {

        if (currentOrders >= totalOrders)
        {
            ordersTick.SetActive(true);
            ordersCross.SetActive(false);
        }
        else
        {
            ordersTick.SetActive(false);
            ordersCross.SetActive(true);
        }


        ordersCountTextAtLevelComplete.text = currentOrders + "/" + totalOrders;

    }

    /// <summary>
    /// Zero or negative coins skip particles, sound and count-up, so both counters stay as they
    /// are.
    /// </summary>
    public void SetTotalCoinsCountAtLevelComplete(int coinsCountForThisLevel)
    {
        if (coinsCountForThisLevel > 0)
        {
            coinsParticle.Play();

            if (SoundController._soundController) { SoundController._soundController.Play_CoinsCollect(); }

            // Started by name so StopCoroutine with the same string can end it.
            StartCoroutine("SetTotalCoinsCount_E", coinsCountForThisLevel);
        }
    }

    /// <summary>
    /// Shows "+count" for one second, then hands over to the count-up; only bonusText1 is hidden
    /// again.
    /// </summary>
    IEnumerator SetTotalCoinsCount_E(int count)
    {

        bonusText1.text = "+" + count;
        bonusText2.text = "+" + count;

        bonusText1.gameObject.SetActive(true);
        bonusText1.gameObject.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(1f);

        bonusText1.gameObject.SetActive(false);

        StartCoroutine("SetTotalCoinsCountAnimation_E", count);


    }

    /// <summary>
    /// Moves coins one at a time from the level counter to the total. Both texts must hold plain
    /// integers, or int.Parse throws; SetTotalCoinsCountAtLevelStart fills the total beforehand.
    /// </summary>
    IEnumerator SetTotalCoinsCountAnimation_E(int count)
    {
        int lastTotalCount = int.Parse(totalCoinsCountTextAtLevelComplete.text);
        int levelCount = int.Parse(levelCoinsText.text);

        totalCoinsCountTextAtLevelComplete.gameObject.GetComponent<TweenScale>().enabled = true;
        levelCoinsText.gameObject.GetComponent<TweenScale>().enabled = true;

        // Runs count + 1 passes, i from 0 to count, so the last pass shows the full transfer:
        // total 100 and level 30 with count 30 ends at 130 and 0.
        for (int i = 0; i <= count; i++)
        {
            if (SoundController._soundController) { SoundController._soundController.Play_CoinsCollect(); }

            levelCoinsText.text = string.Empty + (levelCount - i);
            totalCoinsCountTextAtLevelComplete.text = string.Empty + (lastTotalCount + i);

            // Flipping the shine every pass makes it blink during the count.
            shineOnTotalCoins.SetActive(!shineOnTotalCoins.activeSelf);

            // At most one step per frame, so the count-up takes about count frames or longer.
            yield return new WaitForSeconds(0.01f);

            // Particles stop two steps before the end; when count is below 2 this never matches
            // and they keep playing.
            if (i == count - 2)
            {
                coinsParticle.Stop();
            }
        }

        shineOnTotalCoins.SetActive(false);

        totalCoinsCountTextAtLevelComplete.gameObject.GetComponent<TweenScale>().enabled = false;

        levelCoinsText.gameObject.GetComponent<TweenScale>().enabled = false;


        if (SoundController._soundController) { SoundController._soundController.Stop_CoinsCollect(); }

    }

    /// <summary>
    /// Keeps the best star count per level: the saved value only rises, yet the shown stars follow
    /// this call's count.
    /// </summary>
    public void EnableStarsFunction(int count)
    {
        // Keys are numbered from 1, so level index 0 saves under "LevelStar1".
        if (MyPrefs.GetInt("LevelStar" + (LevelManager.currentLevel + 1)) < count)
        {
            MyPrefs.SetInt("LevelStar" + (LevelManager.currentLevel + 1), count);
        }

        StartCoroutine("EnableStars_E", count);
    }

    /// <summary>
    /// Each star pops in after a quarter second, shrinking from ten times its size; count must not
    /// exceed the stars array length.
    /// </summary>
    IEnumerator EnableStars_E(int count)
    {
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(0.25f);

            stars[i].SetActive(true);

            stars[i].transform.localScale = Vector3.one * 10;

            if (SoundController._soundController) { SoundController._soundController.Play_LevelStar(); }

            iTween.ScaleTo(stars[i], iTween.Hash("time", 0.3f, "scale", Vector3.one, "easeType", iTween.EaseType.easeOutQuint));

            yield return null;

        }
    }

    /// <summary>
    /// Unlike the 2-4 variants, this neither activates the target nor advances a position index:
    /// every enabled target goes to the one position.
    /// </summary>
    public void EnableTarget1()
    {

        for (int i = 0; i < levelTargetsOnLevelCompletePopUp.Length; i++)
        {
            if (gp_Manager.levelManager.currentLevelInfo.levelTargets[i] == true)
            {
                levelTargetsOnLevelCompletePopUp[i].transform.localPosition = target1Position;
            }
        }
    }

    /// <summary>
    /// Places the enabled targets in order on the layout for two goals; target2Positions needs an
    /// entry per enabled target.
    /// </summary>
    public void EnableTarget2()
    {
        int j = 0;

        for (int i = 0; i < levelTargetsOnLevelCompletePopUp.Length; i++)
        {
            if (gp_Manager.levelManager.currentLevelInfo.levelTargets[i] == true)
            {
                levelTargetsOnLevelCompletePopUp[i].SetActive(true);
                levelTargetsOnLevelCompletePopUp[i].transform.localPosition = target2Positions[j];
                j++;
            }
        }
    }

    public void EnableTarget3()
    {
        int j = 0;

        for (int i = 0; i < levelTargetsOnLevelCompletePopUp.Length; i++)
        {
            if (gp_Manager.levelManager.currentLevelInfo.levelTargets[i] == true)
            {
                levelTargetsOnLevelCompletePopUp[i].SetActive(true);
                levelTargetsOnLevelCompletePopUp[i].transform.localPosition = target3Positions[j];
                j++;
            }
        }
    }

    public void EnableTarget4()
    {

        int j = 0;

        for (int i = 0; i < levelTargetsOnLevelCompletePopUp.Length; i++)
        {
            if (gp_Manager.levelManager.currentLevelInfo.levelTargets[i] == true)
            {
                levelTargetsOnLevelCompletePopUp[i].SetActive(true);
                levelTargetsOnLevelCompletePopUp[i].transform.localPosition = target4Positions[j];
                j++;
            }
        }
    }

    /// <summary>
    /// Chooses the layout method by name from the goal count, e.g. 3 calls EnableTarget3; a count
    /// with no such method places nothing.
    /// </summary>
    public void InitLevelTargetsInPopUp()
    {
        int count = gp_Manager.levelManager.currentLevelInfo.levelTargetsCount;
        Invoke("EnableTarget" + count, 0f);
    }

    public void EnableLevelTargetsInPopUp()
    {
        StartCoroutine("EnableLevelTargetsInPopUp_E");

    }


    /// <summary>
    /// Enabled targets grow from zero one after another, spaced 0.2 seconds apart.
    /// </summary>
    IEnumerator EnableLevelTargetsInPopUp_E()
    {
        for (int i = 0; i < levelTargetsOnLevelCompletePopUp.Length; i++)
        {
            if (gp_Manager.levelManager.currentLevelInfo.levelTargets[i] == true)
            {
                levelTargetsOnLevelCompletePopUp[i].SetActive(true);

                levelTargetsOnLevelCompletePopUp[i].transform.localScale = Vector3.zero;

                iTween.ScaleTo(levelTargetsOnLevelCompletePopUp[i], iTween.Hash("time", 0.3f, "scale", Vector3.one, "easeType", iTween.EaseType.easeInQuint));

                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    public void SetLevelNumberText(int level)
    {
        levelNumberText.text = "Level-" + level;
    }

    public void EnableLevelStartPopUp()
    {
        levelStartPopUp.SetActive(true);
    }



    public void DisableLevelStartPanel()
    {
        levelStartPopUp.SendMessage("DisablePopUpFunction");
    }

    public void SetLevelStartText(string str)
    {
        Debug.Log("Level Start String " + str);
        levelStartText.text = str;
    }

    public void SetBasketsCountTextAtLevelStart(int baskets)
    {
        basketsCountTextAtLevelStart.text = string.Empty + baskets;
    }

    public void SetRobotsCountTextAtLevelStart(int robots)
    {
        robotsCountTextAtLevelStart.text = string.Empty + robots;
    }

    public void SetCandiesCountAtLevelStart(int candies)
    {
        candiesCountTextAtLevelStart.text = string.Empty + candies;
    }

    /// <summary>
    /// Fills the result screen's total before the count-up, which parses this text as its start
    /// value.
    /// </summary>
    public void SetTotalCoinsCountAtLevelStart(int count)
    {
        totalCoinsCountTextAtLevelComplete.text = string.Empty + count;
    }

    public void EnableBasketsRequiredPopUp()
    {
        basketRequiredPopUp.SetActive(true);
    }

    public void DisableBasketsRequiredPopUp()
    {
        basketRequiredPopUp.SendMessage("DisablePopUpFunction");
    }

    public void SetBasketsRequiredPopUpText(int currentBaskets, int requiredBaskets)
    {
        basketHaveText.text = string.Empty + currentBaskets;
        basketRequiredText.text = string.Empty + requiredBaskets;
    }

    /// <summary>
    /// Opening the store pauses gameplay through the shared flag; closing sets it back.
    /// </summary>
    public void EnableStorePopUp()
    {
        GamePlayManager.isGameActive = false;
        storePopUp.SetActive(true);
    }

    public void DisableStorePopUp()
    {
        GamePlayManager.isGameActive = true;
        storePopUp.SendMessage("DisablePopUpFunction");
    }

    public void EnableSpecialOffer()
    {
        specialOfferPopUp.SetActive(true);
    }

    public void DisableSpecialOffer()
    {
        specialOfferPopUp.SendMessage("DisablePopUpFunction");
    }

    /// <summary>
    /// The pause popup is moved last among its siblings so it draws over the other popups.
    /// </summary>
    public void PauseButton()
    {

        if (SoundController._soundController) { SoundController._soundController.Play_GamePaused(); }

        GamePlayManager.isGameActive = false;
        pausePopUp.SetActive(true);
        pausePopUp.transform.SetAsLastSibling();

        if (AdsController._ads) { AdsController._ads.SHOW_ON_PAUSE_AD(); }
    }

    /// <summary>
    /// Resuming always sets the game active, even if another popup that paused it is still open.
    /// </summary>
    public void ResumeButton()
    {

        if (SoundController._soundController) { SoundController._soundController.Play_GameResumed(); }

        GamePlayManager.isGameActive = true;
        pausePopUp.SendMessage("DisablePopUpFunction");
    }

    public void RestartLevelButton()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void BackButton()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Moves on to the next level, back to the first after the last.
    /// </summary>
    public void NextLevelButton()
    {
        LevelManager.currentLevel = (LevelManager.currentLevel + 1) % gp_Manager.levelManager.levelInfo.Length;
        UnityEngine.SceneManagement.SceneManager.LoadScene(MyConstants.GAMEPLAY);
    }

    public void SettingsButton()
    {
        GamePlayManager.isGameActive = false;
        // The Gear may have changed the music since the level started.
        Start();

        settingsPopUp.SetActive(true);
    }

    public void SettingCrossButton()
    {
        Debug.Log(" -- Settings Cross Button Click --");

        GamePlayManager.isGameActive = true;

        settingsPopUp.SendMessage("DisablePopUpFunction");
    }

    public void StoreCrossButton()
    {
        DisableStorePopUp();
    }

    public void SpecialOfferCrossButton()
    {
        DisableSpecialOffer();
    }


    //--Settings handler--//

    public void SoundButton()
    {
        if (MyPrefs.GetBool(MyConstants.KEY_BGSOUND))
        {
            soundONSprite.SetActive(false);
            if (SoundController._soundController) { SoundController._soundController.Stop_BG(); }
            MyPrefs.SetBool(MyConstants.KEY_BGSOUND, false);
        }
        else if (!MyPrefs.GetBool(MyConstants.KEY_BGSOUND))
        {
            soundONSprite.SetActive(true);
            MyPrefs.SetBool(MyConstants.KEY_BGSOUND, true);

            if (SoundController._soundController) { SoundController._soundController.Play_BG(); }
        }
    }

    /// <summary>
    /// Changes only the effects flag; every Play_ method checks it when called.
    /// </summary>
    public void MusicSFXButton()
    {
        if (MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND))
        {
            musicONSprite.SetActive(false);
            MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, false);
        }
        else if (!MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND))
        {
            musicONSprite.SetActive(true);
            MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, true);
        }
    }
}
