/*
 * Runs the in-game shop: it shows the coin balance, sells one-unit power-ups and one-time machine
 * upgrades for coins, forwards real-money packs to the purchase component, and grants coins for a
 * rewarded video. Saved preferences hold every balance and flag. Each handler writes them first,
 * updates this shop's label, and only in the gameplay or tutorial scene asks the gameplay manager
 * to reload them. When coins are short, a handler shows a coins-required popup and switches to the
 * coins tab. A video reward depends on a static flag set by the ad completion event and checked
 * 1.5 seconds after the ad is requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
	
	/// <summary>
	/// Its ChangeMenu runs whenever a purchase lacks coins, bringing up the tab this button is
	/// configured for.
	/// </summary>
	public ShopMenuButton coinsMenuButton;

	public GameObject coinsRequiredPopUp;

	public GamePlayManager gp_Manager; 

	public LevelPopUpsManager levelPopUpsManager;

	/// <summary>
	/// Receives the coin-pack and special-package requests; its success callback also writes to
	/// coinsCount here.
	/// </summary>
	public MyInAppPurchase myInAppPurchase;

	/// <summary>
	/// Each button turns non-interactable once its saved flag is true, both at Start and right
	/// after a successful upgrade, so the one-time upgrade cannot be bought again from it.
	/// </summary>
	public Button weightMachineUpgradeButton;
	public Button creditCardMachineUpgradeButton;
	public Button NFCMachineUpgradeButton;

	public Text coinsCount;

	public Text bonusCoinsText1;
	public Text bonusCoinsText2;
	/// <summary>
	/// Static, so it is shared by all shop instances; the ad completion event sets it, and
	/// RewardVideoCoins clears it, so one completed ad yields one grant.
	/// </summary>
	public static bool isRewarded;

	public GameObject specialOfferPopUp;
	public GameObject storePopUp;

	public PopUps myPopUpScript;


	/// <summary>
	/// OnEnable runs each time the shop is shown, so the offer roll and the label refresh repeat on
	/// every opening.
	/// </summary>
	void OnEnable()
	{
		if (MyPrefs.GetBool (MyConstants.KEY_ISNOT_LANDED_ONMENU_FIRST_TIME)) {
			// Random.value lies in [0,1], so the offer appears on roughly 30% of openings once the
			// first-landing flag is set, and never before it.
			if (Random.value > 0.7f) {
				Debug.Log ("-- Special Offer --");
				specialOfferPopUp.SetActive (true);
			} else {
				specialOfferPopUp.SetActive (false);
			}
		} else {
			specialOfferPopUp.SetActive (false);
		}
		

		coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
	}
	void Start()
	{
		// A completed rewarded ad only sets isRewarded here; the coins are granted later by
		// RewardVideoCoins.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
		// Each button is the inverse of its saved flag, so a machine already bought stays disabled
		// across sessions.
		weightMachineUpgradeButton.interactable = !MyPrefs.GetBool (MyConstants.IS_WEIGHTMACHINE_UPGRADED);
		creditCardMachineUpgradeButton.interactable = !MyPrefs.GetBool (MyConstants.IS_CREDITCARDMACHINE_AVAILABLE);
		NFCMachineUpgradeButton.interactable = !MyPrefs.GetBool (MyConstants.IS_NFCMACHINE_AVAILABLE);
	}

	void Update()
	{
	}

	public void CoinsPack1()
	{
		Debug.Log ("-- CoinsPack - 1 --");
		if (SoundController._soundController) {
			SoundController._soundController.Play_StorePurchase ();
		}
		myInAppPurchase.CoinsPack1 ();
	}
	public void CoinsPack2()
	{
		Debug.Log ("-- CoinsPack - 2 --");
		if (SoundController._soundController) {
			SoundController._soundController.Play_StorePurchase ();
		}
		myInAppPurchase.CoinsPack2 ();
	}
	public void CoinsPack3()
	{
		Debug.Log ("-- CoinsPack - 3 --");
		if (SoundController._soundController) {
			SoundController._soundController.Play_StorePurchase ();
		}
		myInAppPurchase.CoinsPack3 ();
	}

	/// <summary>
	/// amount is the coin price, and a balance equal to it is enough: 100 coins buys a 100-coin
	/// item and leaves 0. Each call adds exactly one to the count.
	/// </summary>
	public void BasketUpgrade(int amount)
	{
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- BasketUpgrade --");
			if (SoundController._soundController) {
				SoundController._soundController.Play_PowerUpsUpgrade ();
			}
			int basketsCount = MyPrefs.GetInt (MyConstants.MYCURRENT_BASKETSCOUNT);
				MyPrefs.SetInt (MyConstants.MYCURRENT_BASKETSCOUNT, basketsCount+1);
				MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
				coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
					gp_Manager.CheckPrefs_BasketsCount ();
					gp_Manager.CheckPrefs_CoinsCount ();
					// Reads the manager's count after CheckPrefs has reloaded it, so the
					// level-start popup shows the new value; swapping these calls would show the
					// old count.
					levelPopUpsManager.SetBasketsCountTextAtLevelStart (gp_Manager.myCurrentBasketsCount);
				}
		} else {
			// Nothing is deducted or added on this branch.
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}

	public void RobotUpgrade(int amount)
	{
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- RobotUpgrade --");
 			if (SoundController._soundController) {
				SoundController._soundController.Play_PowerUpsUpgrade ();
			}
			int robotCount = MyPrefs.GetInt (MyConstants.MYCURRENT_ROBOTSCOUNT);
			MyPrefs.SetInt (MyConstants.MYCURRENT_ROBOTSCOUNT, robotCount+1);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_RobotsCount ();
				gp_Manager.CheckPrefs_CoinsCount ();
				levelPopUpsManager.SetRobotsCountTextAtLevelStart (gp_Manager.myCurrentRobotsCount);
			}
		} else {
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}


	public void CandiesUpgrade(int amount)
	{
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- CandiesUpgrade --");
 			if (SoundController._soundController) {
				SoundController._soundController.Play_PowerUpsUpgrade ();
			}
			int candiesCount = MyPrefs.GetInt (MyConstants.MYCURRENT_CANDIESCOUNT);
			MyPrefs.SetInt (MyConstants.MYCURRENT_CANDIESCOUNT, candiesCount+1);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_CandiesCount ();
				gp_Manager.CheckPrefs_CoinsCount ();
				levelPopUpsManager.SetCandiesCountAtLevelStart (gp_Manager.myCurrentCandiesCount);
			}
		} else {
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}
	// Permanent Upgrades

	public void WeightMachineUpgrade(int amount)
	{
		// Sets a permanent flag instead of a count, and Start reads that flag to keep the button
		// disabled on later openings.
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- WeightMachineUpgrade --");
			if (SoundController._soundController) {
				SoundController._soundController.Play_MachineUpgrade ();
			}
			MyPrefs.SetBool (MyConstants.IS_WEIGHTMACHINE_UPGRADED, true);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			weightMachineUpgradeButton.interactable = false;
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_WeightMachineUpgrade ();
				gp_Manager.CheckPrefs_CoinsCount ();
			}
		} else {
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}

	public void CreditCardMachineUpgrade(int amount)
	{
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- CreditCardMachineUpgrade --");

			if (SoundController._soundController) {
				SoundController._soundController.Play_MachineUpgrade ();
			}
			MyPrefs.SetBool (MyConstants.IS_CREDITCARDMACHINE_AVAILABLE, true);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			creditCardMachineUpgradeButton.interactable = false;
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_CreditCardMachine ();
				gp_Manager.CheckPrefs_CoinsCount ();
			}
		} else {
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}

	public void NFCMachineUpgrade(int amount)
	{
		if (MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) >= amount) {
			Debug.Log ("-- NFCMachineUpgrade --");
			if (SoundController._soundController) {
				SoundController._soundController.Play_MachineUpgrade ();
			}
			MyPrefs.SetBool (MyConstants.IS_NFCMACHINE_AVAILABLE, true);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT,MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) - amount);
			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			NFCMachineUpgradeButton.interactable = false;
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_NFCMachine();
				gp_Manager.CheckPrefs_CoinsCount ();

			}
		} else {
			coinsRequiredPopUp.SetActive (true);
			coinsMenuButton.ChangeMenu ();
		}
	}

	/// <summary>
	/// Only when an ads controller exists does this show the ad and schedule RewardVideoCoins
	/// through Invoke by method name, so that method's name must stay as written.
	/// </summary>
	public void CoinsRewardedVideo()
	{
		Debug.Log ("-- Coins Rewarded Video --");
		if (AdsController._ads) {
			AdsController._ads.SHOW_REWARDED ();
			// If the completion event has not fired within 1.5 seconds, RewardVideoCoins grants
			// nothing and is not scheduled again.
			Invoke ("RewardVideoCoins", 1.5f);
		}
	}
	public void onRewardedVideoAdCompleted(){
		isRewarded = true;
		Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
}
	public void RewardVideoCoins()
	{
		if (isRewarded) {
// Cleared before granting, so a second call after a single completion adds nothing.
isRewarded = false;
			Debug.Log ("Scene Name -- " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			// The grant is a fixed 50: a balance of 120 becomes 170, and both bonus labels read
			// "+50".
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) + 50);
			bonusCoinsText1.text = "+" + 50;
			bonusCoinsText2.text = "+" + 50;

			Debug.Log ("mera parent -- " + bonusCoinsText1.transform.parent.name);
			bonusCoinsText1.gameObject.SetActive (true);
			// Resetting before playing restarts the scale tween from its start, so each reward
			// animates again.
			bonusCoinsText1.gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
			bonusCoinsText1.gameObject.GetComponent<TweenScale> ().PlayForward ();

			coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			// Only the gameplay scene triggers the manager reload here; the tutorial scene is not
			// checked.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) {
				gp_Manager.CheckPrefs_CoinsCount ();
			}
			Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
		}
	}

	public void SpecialPackage()
	{
		Debug.Log ("-- SpecialPackage --");
		if (SoundController._soundController) {
			SoundController._soundController.Play_StorePurchase ();
		}
		myInAppPurchase.SpecialPackage ();
	}	

	//pop up

	public void CrossButton()
	{
		// Closing goes through the popups script rather than deactivating a GameObject directly.
		myPopUpScript.DisablePopUpFunction ();
	}

}
