/*
 * Shows and hides the pause popup and goes home, sharing static flags with Exit. PauseClicked
 * scales the popup in and stops play 0.2 s later. ResumeClick restores play and time scale and
 * hides the popup after 0.5 s. Home resets the flags and loads the selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject pausePopupParent;

    public GameObject popup;
    public GameObject transBG;

    public int selectionSceneIndex;

    public static bool pauseClicked = true;
    public GameObject myParent;//holds itself

    public  void PauseClicked()
    {
        this.transform.SetAsLastSibling();
        pauseClicked = true;
        // Tells Exit.NoClick to keep the game inactive when an exit popup opened over this one
        // closes.
        Exit.stopExitPopUp = true;
        pausePopupParent.SetActive(true);
        StartCoroutine(PausePopupEnableDelay());

    }

    IEnumerator PausePopupEnableDelay()
    {
        
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
        yield return new WaitForSeconds(0.2f);
        GamePlayManager.isGameActive = false;


    }

    public void ResumeClick()
    {
        Exit.stopExitPopUp = false;
        GamePlayManager.isGameActive = true;
        

        Time.timeScale = 1;

        
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
        StartCoroutine(PausePopUpCloseDelay());
    }

    IEnumerator PausePopUpCloseDelay()
    {
        yield return new WaitForSeconds(0.5f);
        pausePopupParent.SetActive(false);
    }

    public void Home()
    {
        Exit.stopExitPopUp = false;
        // This keeps the back key blocked until Exit.EnableExitClick clears the flag again.
        Exit.stopAtLoading= true;
        GamePlayManager.isGameActive = true;
        
        SceneManager.LoadScene(selectionSceneIndex);
        
    }


}
