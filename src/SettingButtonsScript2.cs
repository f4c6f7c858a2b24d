/*
 * Drives a settings menu of three buttons; each settings click alternately fans home, music and
 * rate out from the settings button or pulls them back, using TweenPosition components added per
 * click. The settings button stays non-interactive until settigAnimFinish runs on the rate tween,
 * re-enables it and removes all three tweens. The music button toggles the KEY_BGSOUND flag and
 * background music, and the rate button opens RATE_URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButtonsScript2 : MonoBehaviour {
    public GameObject settingBtn;
    public GameObject homeBtn;
    public GameObject musicBtn;
    public GameObject rateBtn;
    public Image imgMusicBtn;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    /// <summary>
    /// True while the menu is closed, so the next click opens it.
    /// </summary>
    bool settingClick = true;
    // Use this for initialization
    void Start () {
        // Picks the music sprite from the saved flag; a missing key reads as false and shows the
        // off sprite.
        if (MyUtils.GetBool(MyConstants.KEY_BGSOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
        }
        else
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
            // Opening moves all three buttons at once over 0.2 s with no delay: home 125 down,
            // music 90 right and 92 down, and rate 123 right.
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y -125f);
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = new Vector2(musicBtn.transform.localPosition.x +90 , musicBtn.transform.localPosition.y - 92f);
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            rateBtn.AddComponent<TweenPosition>();
            rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().to = new Vector2(rateBtn.transform.localPosition.x + 123, rateBtn.transform.localPosition.y);
            rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
            rateBtn.GetComponent<TweenPosition>().enabled = true;
            // The callback sits on the rate tween; all three tweens share one duration and no
            // delay, so they end together.
            rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            settingClick = true;
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            // Closing sends home to x -6 at the settings button's height, while music and rate go
            // onto the settings button's own position.
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(-6f, settingBtn.transform.localPosition.y);
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            rateBtn.AddComponent<TweenPosition>();
            rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
            rateBtn.GetComponent<TweenPosition>().enabled = true;
            rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
    }
    

    public void settigAnimFinish()
    {
        settingBtn.GetComponent<Button>().interactable = true;
        // Removed so that the next click's GetComponent finds the tween it has just added rather
        // than this one.
        Destroy(homeBtn.GetComponent<TweenPosition>());
        Destroy(musicBtn.GetComponent<TweenPosition>());
        Destroy(rateBtn.GetComponent<TweenPosition>());
    }


    public void HomeButtonClick(string scene)
    {
        Application.LoadLevel(scene);
    }


	public void MusicBtnClick()
	{
        // Reads the stored flag and writes its opposite, keeping the sprite, music playback and
        // saved value in step.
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

    public void RateButtonClick()
    {
        Application.OpenURL(MyConstants.RATE_URL);
    }
}
