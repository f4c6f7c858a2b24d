using UnityEngine;

public class AdsController : MonoBehaviour {

	/// <summary>
	/// Set in Start, so calls made from another object's Awake still see null.
	/// </summary>
	public static AdsController _ads;

	public static string		videoResult = string.Empty;

	void Awake () {
		// Survives scene loads, so a single instance serves every scene.
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
		}
	}

	void Start () {
		_ads = this;
	}

	// Main Menu panel call
	public void SHOW_MAINMENU_AD()
	{
		// Each method uses its own ConsoliAds placement index from 0 to 7. Changing an index
		// changes which slot is shown.
		ConsoliAds.Instance.ShowInterstitial(0);
	}
	// when loading level first time
	public void SHOW_LOADING_1_AD()
	{
		ConsoliAds.Instance.ShowInterstitial(1);
	}
	// whenloading level second time
	public void SHOW_LOADING_2_AD()
	{
		ConsoliAds.Instance.ShowInterstitial(2);
	}
	// call the ad when pressed pause button.
	public void SHOW_ON_PAUSE_AD()
	{
		ConsoliAds.Instance.ShowInterstitial(3);
	}
	// when you succeed the mission
	public void SHOW_ON_SUCCESS()
	{
		ConsoliAds.Instance.ShowInterstitial(4);
	}
	// when you fail.
	public void SHOW_ON_FAIL()
	{
		ConsoliAds.Instance.ShowInterstitial(5);
	}
	// before the video ad starts.
	public void SHOW_REWARDED()
	{
		ConsoliAds.Instance.ShowRewardedVideo(6);
	}
	// call only when you want to exit the game.
	public void SHOW_ON_EXIT()
	{
		ConsoliAds.Instance.ShowInterstitial(7);
	}
}
