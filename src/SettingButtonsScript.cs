/*
 * Runs a settings menu in which the settings button alternately slides the home and music buttons
 * out below it and back onto it, using TweenPosition components. The music button toggles
 * background sound, stored under KEY_BGSOUND. The settings button is disabled while a slide runs
 * and is re-enabled by settigAnimFinish, which also removes the tween components so the next click
 * starts clean.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButtonsScript : MonoBehaviour {
    public GameObject settingBtn;
    public GameObject homeBtn;
    public GameObject musicBtn;
    public Image imgMusicBtn;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;


    /// <summary>
    /// True when the next settings click opens the menu, false when it closes it.
    /// </summary>
    bool settingClick = true;
    // Use this for initialization
    void Start () {
        Debug.Log(musicOnSprite);
        // Shows the music sprite that matches the saved sound setting.
        if (MyUtils.GetBool(MyConstants.KEY_BGSOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
        }else if(!MyUtils.GetBool(MyConstants.KEY_BGSOUND))
        {
            imgMusicBtn.sprite = musicOffSprite;
        }
    }

    public void settingBtnClick ()
    {
        settingBtn.GetComponent<Button>().interactable = false;
        if(settingClick)
        {
            settingClick = false;
            // Opening moves home 107 units down and music 212 down; music waits 0.2 s so it starts
            // when home ends.
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y - 107f);
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = new Vector2(musicBtn.transform.localPosition.x, musicBtn.transform.localPosition.y - 212f);
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().delay = 0.2f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;
            // Only the music tween, which ends last, gets the finish callback.
            musicBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            settingClick = true;
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            // Closing runs in reverse: home waits 0.2 s, music 0.4 s, and both return to the
            // settings button's position.
            homeBtn.GetComponent<TweenPosition>().delay = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().delay = 0.4f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;
            musicBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
    }
    

    public void settigAnimFinish()
    {
        settingBtn.GetComponent<Button>().interactable = true;
        // GetComponent returns the first TweenPosition, so removing these keeps the next click's
        // AddComponent and GetComponent pair working on a fresh tween.
        Destroy(homeBtn.GetComponent<TweenPosition>());
        Destroy(musicBtn.GetComponent<TweenPosition>());
    }


    public void HomeButtonClick(string scene)
    {
        Application.LoadLevel(scene);
    }


	public void MusicBtnClick()
	{
        // Flips the saved sound flag, swaps the sprite, and stops or starts background music
        // through SoundController.
        if (MyUtils.GetBool(MyConstants.KEY_BGSOUND))
        {
            imgMusicBtn.sprite = musicOffSprite;
            SoundController._soundController.Stop_BG();
            MyUtils.SetBool(MyConstants.KEY_BGSOUND, false);
        }
        else if (!MyUtils.GetBool(MyConstants.KEY_BGSOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
            MyUtils.SetBool(MyConstants.KEY_BGSOUND, true);
            SoundController._soundController.Play_BG();
        }
    }

}
