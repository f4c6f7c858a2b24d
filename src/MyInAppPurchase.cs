/*
 * Starts store purchases for three coin packs and a special bundle, and credits the matching
 * rewards to saved preferences when the purchase callback arrives. Each public entry method passes
 * a product ID to the purchase service, with this component as the callback receiver. The service
 * then calls PurchaseSuccessful or PurchaseFailed with that ID. On success the saved counts are
 * written first. The gameplay manager reloads them only in the gameplay or tutorial scene, and the
 * shop's coin label is refreshed when a shop is linked.
 */
using UnityEngine;
using BravaVoGSS.Analytics;

public class MyInAppPurchase : MonoBehaviour, IGSSInAppPurchases 
{
	/// <summary>
	/// Set to true on each successful callback, whatever the ID, and never reset in this class.
	/// </summary>
	bool purchaseSuccess;

	/// <summary>
	/// Only used when the active scene is gameplay or tutorial, so it can stay unassigned in other
	/// scenes.
	/// </summary>
	public GamePlayManager gp_Manager;
	/// <summary>
	/// Tested with Unity's null check before each use, so the label refresh is skipped when no shop
	/// is linked.
	/// </summary>
	public ShopManager shopManager;

	/// <summary>
	/// PurchaseSuccessful compares returned IDs against these by exact string equality, so an ID
	/// matching none of them credits nothing and only logs.
	/// </summary>
	private string coinsPack1 = "com.bravavo.virtual.cashier.happy.family.home.decor.1000coins";
	private string coinsPack2 = "com.bravavo.virtual.cashier.happy.family.home.decor.2200coins";
	private string coinsPack3 = "com.bravavo.virtual.cashier.happy.family.home.decor.4000coins";
	private string specialPackage = "com.bravavo.virtual.cashier.happy.family.home.decor.special";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void CoinsPack1()
	{
		GSSInAppPurchases.PurchaseItem (coinsPack1, this);
 
	}

	public void CoinsPack2()
	{
		GSSInAppPurchases.PurchaseItem (coinsPack2, this);

	}
	public void CoinsPack3()
	{
		GSSInAppPurchases.PurchaseItem (coinsPack3, this);

	}

	public void SpecialPackage()
	{
		GSSInAppPurchases.PurchaseItem (specialPackage, this);

	}
	// Such method is called when purchase is successful
	public void PurchaseSuccessful(string sku)
	{
		purchaseSuccess = true;

		// Each coin pack adds a fixed amount to the saved balance, e.g. 1000 on a balance of 250
		// gives 1250.
		if (sku == coinsPack1) {
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) + 1000);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_CoinsCount ();
			}
			if (shopManager) {
				// Read back from preferences after the write, so the label shows the new total.
				shopManager.coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			}
		}
		if (sku == coinsPack2) {
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) + 2200);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_CoinsCount ();
			}
			if (shopManager) {
				shopManager.coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			}
		}
		if (sku == coinsPack3) {
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) + 4000);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_CoinsCount ();
			}
			if (shopManager) {
				shopManager.coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			}
		}
		// The bundle adds 30, 5 and 10 to three item counts plus 500 coins, and all four are saved
		// before the manager reloads them.
		if (sku == specialPackage) {
			MyPrefs.SetInt (MyConstants.MYCURRENT_BASKETSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_BASKETSCOUNT) + 30);
			MyPrefs.SetInt (MyConstants.MYCURRENT_ROBOTSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_ROBOTSCOUNT) + 5);
			MyPrefs.SetInt (MyConstants.MYCURRENT_CANDIESCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_CANDIESCOUNT) + 10);
			MyPrefs.SetInt (MyConstants.MYCURRENT_COINSCOUNT, MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT) + 500);
			if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.GAMEPLAY) || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == MyConstants.TUTORIAL)){
				gp_Manager.CheckPrefs_BasketsCount ();
				gp_Manager.CheckPrefs_CandiesCount ();
				gp_Manager.CheckPrefs_RobotsCount ();
				gp_Manager.CheckPrefs_CoinsCount ();
			}
			if (shopManager) {
				shopManager.coinsCount.text = "" + MyPrefs.GetInt (MyConstants.MYCURRENT_COINSCOUNT);
			}
		}

		Debug.Log ("Purchase Success with SKU::"+sku);
	}

	// Call when purchase is failed
	public void PurchaseFailed(string sku)
	{
		// A failure only logs, so the saved balances stay as they were.
		Debug.Log ("Purchase Cancelled with SKU::"+sku);
	}
}
