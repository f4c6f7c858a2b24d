using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Exit : MonoBehaviour
{
    public GameObject myParent;//holds itself
    public GameObject exitPopupParent;

    public GameObject popup;
    public GameObject exitButtonGO;
    public GameObject transBG;

    public float exitDelay = 3;

    public bool isMainMenu;

    /// <summary>
    /// Starts true so the back key does nothing until EnableExitClick clears it after exitDelay
    /// seconds.
    /// </summary>
    public static bool stopAtLoading = true;
    public static bool stopExitPopUp;

    private bool isFirstClick;

    public static Exit exit;

    public void Awake()
    {
        exit = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        if (isMainMenu)
        {
            
            exitButtonGO.SetActive(true);
            
        }
        else
        {
            exitButtonGO.SetActive(false);
        }
        StartCoroutine("EnableExitClick");

    }

    // Update is called once per frame
    void Update()
    {
        // The back key opens the exit popup only when loading has finished and Pause.pauseClicked
        // is true. pauseClicked starts true.
        if((Input.GetKeyDown(KeyCode.Escape)) && !stopAtLoading)
        {
            if (Pause.pauseClicked)
            {
                myParent.transform.SetAsLastSibling();
                ExitClicked();
            }
        }



        // An editor aid only: it stops EnableExitClick, so the back key would stay blocked.
#if UNITY_EDITOR
        if(Input.GetKeyDown(KeyCode.S))
        {
            StopCoroutine("AnimStopE");
            StopCoroutine("EnableExitClick");
        }
#endif
    }

    public void ExitClicked()
    {
        if (AdsController._ads)
        {
            AdsController._ads.SHOW_ON_EXIT();
        }
        this.transform.SetAsLastSibling();
        exitPopupParent.SetActive(true);
        // ignoreTimeScale lets the popup animate even while Time.timeScale is 0.
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
	
        if (!stopAtLoading)
        {
            StartCoroutine(AnimStopE(0f));
        }
    }

    public IEnumerator AnimStopE(float time)
    {
        yield return new WaitForSeconds(0f);
        GamePlayManager.isGameActive = false;
        Debug.Log("Stop Coroutine");
    }

    public void YesClick()
    {
        Application.Quit();
    }

    public void NoClick()
    {
        // Does nothing unless Pause.pauseClicked is true.
        if(!Pause.pauseClicked)
            return;
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));

        // If it was opened over the pause popup, the game stays inactive and the parent hides
        // after 0.5 s of real time. Otherwise play resumes.
        if(stopExitPopUp)
        {
            StartCoroutine(ExitPopupCloseDelayRealtime());
        }
        else
        {
            GamePlayManager.isGameActive = true;
            // 0.21 s outlasts the 0.2 s scale-down tween, so the parent hides after it shrinks.
            Invoke("ExitPopupCloseDelay", 0.21f);
        }
    }

    void ExitPopupCloseDelay()
    {
        exitPopupParent.SetActive(false);
    }

    IEnumerator ExitPopupCloseDelayRealtime()
    {
        // Real time is used so the wait still ends when Time.timeScale is 0.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + .5f)
        {
            yield return null;
        }
        exitPopupParent.SetActive(false);
    }

    public IEnumerator EnableExitClick()
    {
        yield return new WaitForSeconds(exitDelay);
        stopAtLoading = false;
 

    }

    /// <summary>
    /// Returns to the loading state, so the back key stays blocked until EnableExitClick runs
    /// again.
    /// </summary>
    public void StopIEnum()
    {
        StopCoroutine("AnimStopE");
        StopCoroutine("EnableExitClick");
        stopAtLoading = true;
    }
}
