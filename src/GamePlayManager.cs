using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Core GamePlay Manager to manage all functionalities of the Game 
/// </summary>
public class GamePlayManager : MonoBehaviour
{

	#region Customer Variables
	public Customer customerScript;
	public GameObject customerParentReference;
	GameObject currentCustomer_GO;

	/// <summary>
	/// The customers list to bring different customers during level play.
	/// </summary>
	public List<GameObject> customersList;
	/// <summary>
	/// The served customer list to enable customers.
	/// </summary>
	public List<GameObject> servedCustomerList;
	/// <summary>
	/// The default posiotion for customers.
	/// </summary>
	public Vector3 defaultPosiotionForCustomer;
	/// <summary>
	/// The is customer served succesfully.
	/// </summary>
	public static bool isCustomerServedSuccesfully;

	#endregion

	#region Basics of GamePlay
	/// <summary>
	/// The is game active to arrange coins on screen acording to thier order.
	/// </summary>
	public static bool isGameActive = true;
	/// <summary>
	/// The is serving to make game pending the process of this function.
	/// </summary>
	public static bool isServing = false;

	/// <summary>
	/// The value added to update items prices 
	/// </summary>
	public static bool valueAdded;
	/// <summary>
	/// The order Items in a single Customer Order.
	/// </summary>
	public int orderItemsCountForThisCustomer;
	/// <summary>
	/// The current order items count served under table..
	/// </summary>
	public int currentOrderItemsServedCount;
	/// <summary>
	/// The current order items randome from allitems in game.
	/// </summary>
	public List<Vector2> currentOrderItems;
	/// <summary>
	/// The order items served after update level orderds when served..
	/// </summary>
	public List<Vector2> orderItemsServed;
	/// <summary>
	/// The orders for this level to update orders in this level.
	/// </summary>
	public List<Vector2> ordersForThisLevel;
	/// <summary>
	/// The table item script list to make sure that all items in this level are available under the checks.
	/// </summary>
	List<TableItem> tableItemScriptList;
	/// <summary>
	/// The category items in full version 4.
	/// </summary>
	public List<CategoryItems> categoryItems;
	public Wallet wallet;
	public CreditCardOnCustomer creditCard;
	public Mobile mobile;
	public CashBox cashBox;
	public CreditCardMachineManager creditCardMachine;
	public CalculatorManager calculatorManager;
	public ItemOnMachineScript itemOnMachine;
	public LevelManager levelManager;
	/// <summary>
	///  manages the permanent and temperory credit Cards on table in machine.
	/// </summary>
	public CardMachineOnTable cardMachineOnTable;
	public Vector3 creditCardPositionOnMachine;
	public Vector3 creditCardRotationOnMachine;
	public Vector3 creditCardScaleOnMachine;
	public Vector3 creditCardDefaultPositionOnCustomer;

	public NFCMachineManager nfcMachine;
	public Vector3 mobilePositionOnNFCMachine;
	public Vector3 mobileDefaultPositionOnCustomer;

	#endregion
	#region Customer Hint

	public GameObject hint_GO;
	public Vector3 hintPositionOnItemMachine;
	public Vector3 hintPositionOnWallet;
	public Vector3 hintPositionOnCreditCard;
	public Vector3 hintPositionOnMobile;
	public Vector3 hintPositionOnCashBox;
	public Vector3 hintPositionCreditCardForCustomer;
	public Vector3 hintPositionInGame;
	public static bool isGameHintAvailable = true;

	#endregion

	#region Orders And Customer Generation Variables
	/// <summary>
	/// The customer order combination to generate customers for this level.
	/// For Example
	///  Customer 1 -- 3 Orders
	///  Customer 2 -- 3 Orders
	///  Customer 3 -- 4 Orders
	/// </summary>
	public List<int> customerOrderCombination;
	/// <summary>
	/// The number of customer generated.
	/// </summary>
	public int numberOfCustomerGenerated;
	/// <summary>
	/// The orders Per Customer.
	/// </summary>
	public int ordersPerCustomer;
	/// <summary>
	/// The current coins earned count for  cusotmer. for Example
	/// Customer 1 -- Coins Earned -- 30
	/// </summary>
	public int currentCoinsEarnedCountForThisCustomer;
	/// <summary>
	/// The total coins earned count in this level.
	/// </summary>
	public int totalCoinsEarnedCountInThisLevel;
	/// <summary>
	/// The total remaining customer patience to devide in to stars of cutomer.
	/// </summary>
	public float totalRemainingCustomerPatience;
	public int currentCoinsEarnedInThisLevel;
	public int currentCustomerServedInThisLevel;
	public int currentOrdersServedInThisLevel;
	public int currentLikesEarnedInThisLevel;
	public static bool playButtonClicked;


	#endregion

	#region Economy Variables
	/// <summary>
	/// The my current baskets count we use to play level.
	/// </summary>
	public int myCurrentBasketsCount;
	/// <summary>
	/// The my current candies count we use to slow down the customer.
	/// </summary>
	public int myCurrentCandiesCount;

	/// <summary>
	/// The my current robots count we use to auto serve customer.
	/// </summary>
	public int myCurrentRobotsCount;

	/// <summary>
	/// The my current coins count we use to enable items etc 
	/// </summary>
	public int myCurrentCoinsCount;

	#endregion

	#region CreditCard And Mobile Variables

	/// <summary>
	/// The is credit card available for this level.
	/// </summary>
	public static bool isCreditCardAvailable;
	/// <summary>
	/// The is mobile available for this level.
	/// </summary>
	public static bool isMobileAvailable;
	/// <summary>
	/// The credit card machine GameObject.
	/// </summary>
	public GameObject creditCardMachine_GO;
	/// <summary>
	/// The NFC machine GameObject.
	/// </summary>
	public GameObject NFCMachine_GO;

	#endregion

	#region Upgrades Variables
	/// <summary>
	/// The main component of weight machine object to change on purchase.
	/// </summary>
	public SpriteRenderer weightMachineMain_SR;
	/// <summary>
	/// The base component of weight machine object to change on purchase.
	/// </summary>
	/// 
	public SpriteRenderer weightMachineBase_SR;
	public Sprite upgradedWeightMachineMainSprite;
	public Sprite upgradedWeightMachineBaseSprite;
	/// <summary>
	/// The item cost on machine text gameobject to resize text to upgrade sprites.
	/// </summary>
	/// 
	public GameObject itemCostOnMachineText_GO;

	#endregion

	#region Level UIPopUps And Level Complition Requirements
	/// <summary>
	/// The required baskets for this level to play.
	/// </summary>
	public int requiredBasketsForThisLevel;


	public Text levelCompleteText;
	public LevelPopUpsManager levelPopUpsManager;
	public UIManager uiManager;

	#endregion

	#region Particles Variables
	/// <summary>
	/// The coins particles system in the game for reward.
	/// </summary>
	public ParticleSystem coinsParticles;

	#endregion

	#region Tutorial Variables
	/// <summary>
	/// The is tutorial mode available.
	/// </summary>
	/// 
	public bool isTutorial;

	/// <summary>
	/// The t manger component of tutorial manager to manage level popUps under tutorial.
	/// </summary>

	public TutorialManager t_Manger;

	#endregion

	void Start()
	{
		Debug.Log(MyPrefs.GetInt(MyConstants.MYCURRENT_BASKETSCOUNT));
		Debug.Log(MyPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT));
		Debug.Log(MyPrefs.GetInt(MyConstants.MYCURRENT_CANDIESCOUNT));
		Debug.Log(MyPrefs.GetInt(MyConstants.MYCURRENT_ROBOTSCOUNT));
		InitGamePlay();
	}

	// Update is called once per frame
	void Update()
	{


	}

	#region Init GamePlay Variables and Functions
	public void ResetAllPrefs()
	{
		PlayerPrefs.DeleteAll();
	}
	/// <summary>
	/// Enables the store pop up to enable when player does not have enough baskets count.
	/// </summary>
	public void EnableStorePopUp()
	{
		levelPopUpsManager.EnableStorePopUp();
	}
	/// <summary>
	/// Inits the game manager.
	/// </summary>
	public void InitGamePlay()
	{
		// Static flags outlive the scene, so they are reset before anything else reads them.
		ResetStaticVariables();
		ResetLevelVariables();
		// Stock must be loaded before InitLevelRequirements and the popups show those counts.
		// GetOrdersPerCustomer must run before GenerateCustomerOrderCombination, which uses its
		// result.
		CheckUserPrefs();
		InitLevelRequirements();
		GetOrdersPerCustomer();
		GenerateCustomerOrderCombination();
		levelPopUpsManager.InitLevelTargetsInPopUp();
		levelPopUpsManager.SetTotalCoinsCountAtLevelStart(myCurrentCoinsCount);
		// Created before any customer arrives, because ResetTableItemScripList iterates over it.
		tableItemScriptList = new List<TableItem>();
		InitOrdersListForThisLevel();
		InitGamePlayStartPanel();
	}
	/// <summary>
	/// Resets the static variables.
	/// </summary>
	void ResetStaticVariables()
	{
		isGameActive = true;
		isServing = false;
		isCustomerServedSuccesfully = false;
		valueAdded = false;
		playButtonClicked = false;
	}
	/// <summary>
	/// Resets the level variables.
	/// </summary>
	void ResetLevelVariables()
	{
		totalCoinsEarnedCountInThisLevel = 0;
		currentCoinsEarnedInThisLevel = 0;
		currentCoinsEarnedCountForThisCustomer = 0;
	}
	/// <summary>
	/// Checks the user preferences.
	/// </summary>
	void CheckUserPrefs()
	{
		CheckPrefs_Economy();
		CheckPrefs_NFCMachine();
		CheckPrefs_CreditCardMachine();
		CheckPrefs_WeightMachineUpgrade();
	}
	/// <summary>
	/// Checks the user economy.
	/// </summary>
	public void CheckPrefs_Economy()
	{
		CheckPrefs_BasketsCount();
		CheckPrefs_CandiesCount();
		CheckPrefs_CoinsCount();
		CheckPrefs_RobotsCount();
	}

	/// <summary>
	/// Checks the user my current  baskets count to play level.
	/// </summary>
	public void CheckPrefs_BasketsCount()
	{
		myCurrentBasketsCount = MyPrefs.GetInt(MyConstants.MYCURRENT_BASKETSCOUNT);
		uiManager.SetBasketsCountText(myCurrentBasketsCount);
		levelPopUpsManager.SetBasketsRequiredPopUpText(myCurrentBasketsCount, requiredBasketsForThisLevel);
	}
	/// <summary>
	/// Checks the user my current  candies count to play level.
	/// </summary>
	public void CheckPrefs_CandiesCount()
	{
		myCurrentCandiesCount = MyPrefs.GetInt(MyConstants.MYCURRENT_CANDIESCOUNT);
		uiManager.SetCandiesCountText(myCurrentCandiesCount);
	}

	/// <summary>
	/// Checks the user preference coins count.
	/// </summary>
	public void CheckPrefs_CoinsCount()
	{
		myCurrentCoinsCount = MyPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT);

	}
	/// <summary>
	/// Checks the user preference robots count.
	/// </summary>
	public void CheckPrefs_RobotsCount()
	{
		myCurrentRobotsCount = MyPrefs.GetInt(MyConstants.MYCURRENT_ROBOTSCOUNT);
		uiManager.SetRobotsCountText(myCurrentRobotsCount);
	}

	/// <summary>
	/// Checks the user preference credit card machine.
	/// </summary>
	public void CheckPrefs_CreditCardMachine()
	{
		if (MyPrefs.GetBool(MyConstants.IS_CREDITCARDMACHINE_AVAILABLE))
		{
			Debug.Log("-- Credit Machine upgraded--");
			// The level can still turn the card off even when the player owns the machine. Without
			// the purchase, the card is never available.
			isCreditCardAvailable = levelManager.currentLevelInfo.isCreditAvailable;
			creditCardMachine_GO.SetActive(true);
		}
		else {
			isCreditCardAvailable = false;
			creditCardMachine_GO.SetActive(false);
		}
	}
	/// <summary>
	/// Checks the user preference NFC machine.
	/// </summary>
	public void CheckPrefs_NFCMachine()
	{
		if (MyPrefs.GetBool(MyConstants.IS_NFCMACHINE_AVAILABLE))
		{
			Debug.Log("-- NFC Machine upgraded--");
			isMobileAvailable = levelManager.currentLevelInfo.isMobileAvailable;
			NFCMachine_GO.SetActive(true);
		}
		else {
			isMobileAvailable = false;
			NFCMachine_GO.SetActive(false);
		}
	}
	/// <summary>
	/// Changes the look of weight machine if user have upgraded weight machine.
	/// </summary>
	public void CheckPrefs_WeightMachineUpgrade()
	{
		if (MyPrefs.GetBool(MyConstants.IS_WEIGHTMACHINE_UPGRADED))
		{
			Debug.Log("-- Weight Machine upgraded--");
			if (weightMachineMain_SR)
			{
				weightMachineMain_SR.sprite = upgradedWeightMachineMainSprite;
			}
			if (weightMachineBase_SR)
			{
				weightMachineBase_SR.sprite = upgradedWeightMachineBaseSprite;
			}
			// The upgraded sprites need the price text resized and moved.
			itemCostOnMachineText_GO.transform.localScale = Vector3.one * 0.06f;
			itemCostOnMachineText_GO.transform.localPosition = new Vector3(0.85f, 0.5f, 0.0f);
		}
	}

	/// <summary>
	/// Inits the level required baskets to play this level and sets the UI texts.
	/// </summary>
	public void InitLevelRequirements()
	{
		requiredBasketsForThisLevel = levelManager.currentLevelInfo.requiredBaskets;
		levelPopUpsManager.SetBasketsCountTextAtLevelStart(myCurrentBasketsCount);
		levelPopUpsManager.SetRobotsCountTextAtLevelStart(myCurrentRobotsCount);
		levelPopUpsManager.SetCandiesCountAtLevelStart(myCurrentCandiesCount);
	}

	/// <summary>
	/// Inits the gameplay start panel and enable it along setting inital text.
	/// </summary>
	public void InitGamePlayStartPanel()
	{
		levelPopUpsManager.SetLevelNumberText(LevelManager.currentLevel + 1);
		levelPopUpsManager.EnableLevelStartPopUp();
		Debug.Log("Serve " + levelManager.currentLevelInfo.totalCustomerCount + " Customers\n Earn " + levelManager.currentLevelInfo.coinsToEarn + " Coins.");
		levelPopUpsManager.SetLevelStartText(levelManager.currentLevelInfo.levelString);
	}
	/// <summary>
	/// Enables the customer patience complete pop up.
	/// </summary>
	public void CustomerPatienceCompleted()
	{
		levelPopUpsManager.EnablePatienceCompletePopUp();
	}

	/// <summary>
	/// Starts the gameplay and disables PopUpPlayButton
	/// </summary>
	public void StartGamePlay()
	{
		// Guards against repeat clicks. playButtonClicked is reset in ResetStaticVariables and as
		// any popup closes (PopUps), so Play starts the level once the store has sold the baskets.
		if (!playButtonClicked)
		{
			playButtonClicked = true;
			if (myCurrentBasketsCount >= requiredBasketsForThisLevel)
			{
				levelPopUpsManager.DisableLevelStartPanel();
				InstantiateCustomer();
			}
			else {
				levelPopUpsManager.SetBasketsRequiredPopUpText(myCurrentBasketsCount, requiredBasketsForThisLevel);
				levelPopUpsManager.EnableBasketsRequiredPopUp();
			}


		}
	}



	#endregion

	#region Game Level Functions

	/// <summary>
	/// Ends the game play after completing all the customers in this level.
	/// Checks the result and invokes either success or failer popup accordingly
	/// </summary>
	/// 
	public void EndGamePlay()
	{
		Debug.Log(" -- GamePlay Ended --");
		InitLevelCompletePopUp();
		if (CheckLevelSuccess())
		{
			// Started by name so the coroutine can also be stopped by name.
			StartCoroutine("GamePlaySucess_E");
		}
		else {
			StartCoroutine("GamePlayFail_E");
		}
		// This runs straight away, before the coroutine's delays, so the success path sets the
		// coin text again later.
		uiManager.SetCoinsCountTextAtLevelComplete(currentCoinsEarnedInThisLevel);
	}

	/// <summary>
	/// Game play fail invokes corouting to enable level faile pop up.
	/// </summary>
	/// <returns>The fail e.</returns>

	IEnumerator GamePlayFail_E()
	{

		levelPopUpsManager.EnableLevelFailPopUp();
		yield return new WaitForSeconds(0.5f);
		if (AdsController._ads)
		{
			AdsController._ads.SHOW_ON_FAIL();
		}
	}
	/// <summary>
	/// Game plays success invokes corouting to enable level success pop up.
	/// </summary>
	/// <returns>The sucess e.</returns>
	IEnumerator GamePlaySucess_E()
	{
		string levelSuccessString = "-- Bus Na Bhai Ktna khelo Gy --  \n Ap k Total Cutomer " + currentCustomerServedInThisLevel + "-- Ap k Coins -- " + currentCoinsEarnedInThisLevel + " -- Ap k Total Orders (Items) --" + currentOrdersServedInThisLevel;
		levelPopUpsManager.SetLevelCompleteText(levelSuccessString);
		levelPopUpsManager.EnableLevelSuccessPopUp();
		yield return new WaitForSeconds(0.5f);

		if (AdsController._ads)
		{
			AdsController._ads.SHOW_ON_SUCCESS();
		}

		SetPrefsForThisLevel();
		levelPopUpsManager.EnableStarsFunction(GetStarsCountForThisLevel());
		yield return new WaitForSeconds(0.9f);
		levelPopUpsManager.SetTotalCoinsCountAtLevelComplete(currentCoinsEarnedInThisLevel);
	}
	/// <summary>
	/// Inits the level complete pop up.
	/// </summary>

	public void InitLevelCompletePopUp()
	{
		levelPopUpsManager.SetCustomersCountTextAtLevelComplete(currentCustomerServedInThisLevel, levelManager.currentLevelInfo.numberOfCustomersMustBeServed);
		levelPopUpsManager.SetCoinsCountTextAtLevelComplete(currentCoinsEarnedInThisLevel, levelManager.currentLevelInfo.coinsToEarn);
		levelPopUpsManager.SetLikesCountTextAtLevelComplete(currentLikesEarnedInThisLevel, levelManager.currentLevelInfo.likesToEarn);
		levelPopUpsManager.SetOrderCountTextAtLevelComplete(currentOrdersServedInThisLevel, levelManager.currentLevelInfo.orderToServe);

	}

	/// <summary>
	/// Sets the preferences for this level.
	/// </summary>
	public void SetPrefsForThisLevel()
	{
		// Adds to the coin count read at level start, not to the saved value at this moment.
		MyPrefs.SetInt(MyConstants.MYCURRENT_COINSCOUNT, myCurrentCoinsCount + totalCoinsEarnedCountInThisLevel);
	}
	/// <summary>
	/// Gets the stars count for this level according to the remaining patience avereage for customers in this level.
	/// </summary>
	/// <returns>The stars count for this level.</returns>
	public int GetStarsCountForThisLevel()
	{
		// Average of each served customer's remaining patience-bar scale, divided by every
		// customer generated, so customers who were not served pull the average down. Example: two
		// served at 0.8 and 0.4 out of 3 generated gives 1.2 / 3 = 0.4, which is 3 stars.
		float averageRemainingPatience = totalRemainingCustomerPatience / numberOfCustomerGenerated;
		Debug.Log(" -- Total Remaining Patience of This Level -- " + averageRemainingPatience);
		// The 2-star band starts at 0.2. Only an average that is not a number (no customer
		// generated) falls through to 0 stars.
		if (averageRemainingPatience >= 0.4f)
		{
			return 3;
		}
		else if (averageRemainingPatience >= 0.2f && averageRemainingPatience < 0.4f)
		{
			return 2;
		}
		else if (averageRemainingPatience < 0.2f)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Checks the level success.
	/// </summary>
	/// <returns><c>true</c>, if level success was checked, <c>false</c> otherwise.</returns>
	public bool CheckLevelSuccess()
	{
		if (currentCoinsEarnedInThisLevel >= levelManager.currentLevelInfo.coinsToEarn &&
				currentLikesEarnedInThisLevel >= levelManager.currentLevelInfo.likesToEarn &&
				currentCustomerServedInThisLevel >= levelManager.currentLevelInfo.numberOfCustomersMustBeServed &&
				currentOrdersServedInThisLevel >= levelManager.currentLevelInfo.orderToServe)
		{
			// Level coins are added to totalCoinsEarnedCountInThisLevel only on success, and
			// SetPrefsForThisLevel saves that total. Coins from a failed level are never saved.
			totalCoinsEarnedCountInThisLevel = totalCoinsEarnedCountInThisLevel + currentCoinsEarnedInThisLevel;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Instantiates the customer after completing last customer and checking level complete settings ..
	/// </summary>

	public void InstantiateCustomer()
	{
		if (levelManager.currentLevelInfo.totalCustomerCount > numberOfCustomerGenerated)
		{
			InstantiateCustomerFunction();
		}
		else {
			EndGamePlay();
		}
	}
	/// <summary>
	/// Instantiates the customer function to enable the new customer..
	/// </summary>
	public void InstantiateCustomerFunction()
	{
		// When every prefab has been used, the first served prefab is moved back to customersList.
		// The common code below then moves it to servedCustomerList again, so the prefab order
		// cycles.
		if (customersList.Count <= 0)
		{
			currentCustomer_GO = Instantiate(servedCustomerList[0], defaultPosiotionForCustomer, Quaternion.identity, customerParentReference.transform);
			customersList.Add(servedCustomerList[0]);
			servedCustomerList.RemoveAt(0);
		}
		else {
			currentCustomer_GO = Instantiate(customersList[0], defaultPosiotionForCustomer, Quaternion.identity, customerParentReference.transform);
		}
		currentCustomer_GO.transform.localScale = Vector3.one;
		customerScript = currentCustomer_GO.GetComponent<Customer>();
		wallet = customerScript.myWallet.GetComponent<Wallet>();
		creditCard = customerScript.myCreditCard.GetComponent<CreditCardOnCustomer>();
		mobile = customerScript.myMobile.GetComponent<Mobile>();
		// Stored so that DeliverCreditCardToCustomer_E can return the card to the spot it started
		// from on this customer.
		creditCardDefaultPositionOnCustomer = creditCard.gameObject.transform.localPosition;
		customerScript.bringWallet = true;
		// Each payment method gets a separate coin flip. Mobile is checked last and overrides a
		// card choice, so with both available, mobile wins about half the time, card about a
		// quarter, and wallet about a quarter.
		if (isCreditCardAvailable && Random.value > 0.5f)
		{
			customerScript.bringMobile = false;
			customerScript.bringWallet = false;
			customerScript.bringCreditCard = true;
		}
		if (isMobileAvailable && Random.value > 0.5f)
		{
			customerScript.bringMobile = true;
			customerScript.bringWallet = false;
			customerScript.bringCreditCard = false;
		}
		customerScript.BringCustomerInFunction();
		InitCurrentOrderList();
		servedCustomerList.Add(customersList[0]);
		customersList.RemoveAt(0);
	}
	/// <summary>
	/// Resets the customer list.
	/// </summary>
	void ResetCustomerList()
	{
		Debug.LogWarningFormat(" Served coint" + servedCustomerList.Count);
		for (int v = 0; v < servedCustomerList.Count; v++)
		{
			customersList.Add(servedCustomerList[v]);
		}
		servedCustomerList.Clear();
	}

	/// <summary>
	/// Sends the customer after completing the current customer.
	/// </summary>

	public void SendCustomer()
	{
		// The hint is moved back under this object first, so that it is not destroyed or carried
		// away when the customer it hangs from leaves.
		hint_GO.transform.SetParent(this.gameObject.transform);
		DisableHandHint();
		Debug.Log("-- Send Customer Function -- ");
		Debug.Log("-- Orders Count --" + currentOrdersServedInThisLevel + "--Customer Served --" + currentCustomerServedInThisLevel);
		isServing = false;
		if (isTutorial)
		{
			t_Manger.DisableFocus();
		}
		DisableHandHint();
		UpdateCustomersAndOrdersCount();
		ClearBasket();
		DisableCalculator();
		ResetItemOnMachine();
		DisableCashBox();
		DisableCreditCardMachinePopUp();
		customerScript.LeaveFunction();

	}
	/// <summary>
	/// Inits the current order list with randome one to four items .
	/// </summary>
	public void InitCurrentOrderList()
	{
		// Clears the required flag from the last customer's items before this customer's items are
		// flagged.
		ResetTableItemScripList();
		InitCurrentOrderVector2List();
		for (int v = 0; v < currentOrderItems.Count; v++)
		{
			// Each entry holds a category index in x and an item index in y into categoryItems.
			// The floats are cast back to indexes here.
			TableItem table_Item = categoryItems[(int)currentOrderItems[v].x].tableItemScript[(int)currentOrderItems[v].y];
			table_Item.isItemRequired = true;
			tableItemScriptList.Add(table_Item);
			Sprite itemSprite = table_Item.itemSpriteInOrderPopUp;
			GameObject itemObject = CreateGOFromSprite(itemSprite);
			customerScript.my_orderPopUp.AddOrderItem(itemObject);
		}
		// Arranging and the calculator lock happen only when the order holds at least one item.
		if (currentOrderItems.Count > 0)
		{
			customerScript.my_orderPopUp.ArrangeOrderItems();
			CalculatorManager.canTotal = false;
		}

	}

	/// <summary>
	/// Prepares the orders list for this level to enable orders to serve from this level items.
	/// For Example 
	///  Level 1 have Candy category so
	/// it can only have orders which comes from Candy category.
	/// </summary>
	public void InitOrdersListForThisLevel()
	{
		int levelCategoriesLength = levelManager.currentLevelInfo.categoriesAvailable.Length;
		for (int c = 0; c < levelCategoriesLength; c++)
		{
			int thatCategory = levelManager.currentLevelInfo.categoriesAvailable[c];
			for (int i = 0; i < categoryItems[thatCategory].tableItemScript.Count; i++)
			{
				ordersForThisLevel.Add(new Vector2(thatCategory, i));
			}
		}
	}

	/// <summary>
	/// Inits the current order vector2 list for this customer with formate as thier Category and their Item ID
	/// For Example -
	/// 	Item--Candy
	/// 		-- Jellow ID-----0
	/// 		-- Jam ID----------1
	/// 		-- Gummy ID------2
	/// 		-- Lollypop ID----3*
	/// For this customers orders we will get index postion 3 and 0 as orders.
	/// </summary>
	public void InitCurrentOrderVector2List()
	{
		currentOrderItems = new List<Vector2>();
		currentOrderItemsServedCount = 0;
		// Reads this customer's order count before the counter moves on. The index must stay below
		// customerOrderCombination.Count, which InstantiateCustomer keeps by comparing against
		// totalCustomerCount.
		orderItemsCountForThisCustomer = customerOrderCombination[numberOfCustomerGenerated];
		numberOfCustomerGenerated++;
		// Patience grows with the number of items ordered. Example: 3 items at 5 seconds per order
		// gives 15.
		customerScript.customerPatience = orderItemsCountForThisCustomer * levelManager.currentLevelInfo.timePerOrder;
		for (int t = 0; t < orderItemsCountForThisCustomer; t++)
		{
			// This first pick is drawn again below once the pool has been refilled.
			int ranID = Random.Range(0, ordersForThisLevel.Count);
			// When every item for the level is already handed out, the oldest item in
			// orderItemsServed goes back into the pool. This keeps the draw below from indexing an
			// empty list.
			if (ordersForThisLevel.Count <= 0)
			{
				ordersForThisLevel.Add(orderItemsServed[0]);
				orderItemsServed.RemoveAt(0);
			}
			ranID = Random.Range(0, ordersForThisLevel.Count);
			Debug.Log("@@@-- Category -- " + ordersForThisLevel[ranID].x + "-- Item --" + ordersForThisLevel[ranID].y);
			currentOrderItems.Add(ordersForThisLevel[ranID]);
			orderItemsServed.Add(ordersForThisLevel[ranID]);
			// Items are taken out of the pool so that one customer never gets the same item twice
			// while the pool still has stock. The same item is also kept in orderItemsServed so it
			// can be refilled later.
			ordersForThisLevel.RemoveAt(ranID);
		}

	}



	/// <summary>
	/// Resets the table item script list.
	/// </summary>
	public void ResetTableItemScripList()
	{
		for (int i = 0; i < tableItemScriptList.Count; i++)
		{
			tableItemScriptList[i].isItemRequired = false;
		}
		tableItemScriptList.Clear();
	}
	/// <summary>
	/// Creates the GameObject from sprite for order popup and add component as spriteRenderer.
	/// </summary>
	/// <returns>The GameObject.</returns>
	/// <param name="_sp">The sp.</param>
	GameObject CreateGOFromSprite(Sprite _sp)
	{
		GameObject spriteGO = new GameObject();
		spriteGO.AddComponent<SpriteRenderer>().sprite = _sp;
		spriteGO.name = _sp.name;
		return spriteGO;
	}
	/// <summary>
	/// Items the served.
	/// </summary>
	/// <param name="_categoryID">The category ID.</param>
	/// <param name="_item">The item.</param>
	public void ItemServed(int _categoryID, int _item)
	{
		Vector2 servedItem = new Vector2(_categoryID, _item);
		// The popup entry is removed by the item's current index, before the item is taken out of
		// currentOrderItems, so the two lists stay lined up.
		customerScript.my_orderPopUp.RemoveOrderItemAtIndex(currentOrderItems.IndexOf(servedItem));
		currentOrderItemsServedCount++;
		if (currentOrderItems.Count > 0)
		{
			currentOrderItems.Remove(servedItem);
		}
	}
	/// <summary>
	/// Sets the customers order bill to pay.
	/// </summary>
	/// <param name="_billamount">The _billamount.</param>
	public void CustomerOrderTotalBill(float _billamount)
	{
		customerScript.SetOrderTotalAmount(_billamount);
	}
	/// <summary>
	/// Updates the customers count and orders counts.
	/// </summary>
	public void UpdateCustomersAndOrdersCount()
	{
		Debug.Log("Customer Successfull -- " + isCustomerServedSuccesfully);
		if (isCustomerServedSuccesfully)
		{
			if (SoundController._soundController)
			{
				SoundController._soundController.Play_CustomerServed();
			}
			// Each successful customer uses up one basket, and the count is saved at once. The
			// count never drops below zero.
			if (myCurrentBasketsCount > 0)
			{
				myCurrentBasketsCount--;
				MyPrefs.SetInt(MyConstants.MYCURRENT_BASKETSCOUNT, myCurrentBasketsCount);
			}
			currentCustomerServedInThisLevel++;
			// The patience bar's x scale is read as the fraction of patience left, from 0 to 1,
			// and feeds the star average.
			totalRemainingCustomerPatience += customerScript.patienceBarToReduce.transform.localScale.x;
			if (customerScript.isHappy)
			{
				currentLikesEarnedInThisLevel++;
			}
		}
		uiManager.SetBasketsCountText(myCurrentBasketsCount);
		uiManager.SetCustomersCountText(currentCustomerServedInThisLevel);
		// Counts every item served, even when the customer was not served successfully.
		currentOrdersServedInThisLevel = currentOrdersServedInThisLevel + currentOrderItemsServedCount;
	}
	/// <summary>
	/// Updates the coins for the customer according to the remaining patience to gain bonus coins.
	/// </summary>
	/// <param name="remaningPatience">Remaning patience.</param>
	public void UpdateCoinsForTheCustomer(float remaningPatience)
	{
		int levelCoinsPerOrder = levelManager.currentLevelInfo.coinsPerOrder;
		int thisCustomerCoins = levelCoinsPerOrder * currentOrderItemsServedCount;
		// The base pay is coins per order times items served, plus a bonus scaled by the remaining
		// patience and rounded. Example: 10 coins and 3 items gives 30, and a patience of 0.5 adds
		// 15, for 45.
		currentCoinsEarnedCountForThisCustomer = thisCustomerCoins + Mathf.RoundToInt(thisCustomerCoins * remaningPatience);
		Debug.Log("-- Coins per Order --" + levelCoinsPerOrder + "-- Remaining Patience -- " + remaningPatience + "\n -- Customer Coins " + currentCoinsEarnedCountForThisCustomer + "-- Level Customers Before Update " + currentCoinsEarnedInThisLevel);
		currentCoinsEarnedInThisLevel = currentCoinsEarnedInThisLevel + currentCoinsEarnedCountForThisCustomer;
		Debug.Log("-- Coins per Order --" + levelCoinsPerOrder + "-- Remaining Patience -- " + remaningPatience + "\n -- Customer Coins " + currentCoinsEarnedCountForThisCustomer + "-- Level Customers After Update " + currentCoinsEarnedInThisLevel);
		uiManager.SetCoinsCountTextFunction(currentCoinsEarnedInThisLevel);



	}
	/// <summary>
	/// Clears the basket after customers is done.
	/// </summary>
	public void ClearBasket()
	{
		itemOnMachine.ClearBasketItemsListFunction();
	}
	/// <summary>
	/// Checks the customers due amount and invokes NextCustomerLogic accordingly.
	/// </summary>
	public void CheckCustomerBalance()
	{
		// A due amount of zero or less, which includes overpayment, finishes the customer.
		if (customerScript.myOrderRemainingDueAmount <= 0)
		{
			isCustomerServedSuccesfully = true;
			SendCustomer();
		}
	}
	/// <summary>
	/// Takes the due amount when customer paid it after remaining balance.
	/// </summary>
	/// <param name="_amount">The amount.</param>
	public bool ReturnDueAmount(float _amount)
	{
		return customerScript.TakeRemainingDues(_amount);
	}
	/// <summary>
	/// Enables the calculator to let customer pay.
	/// </summary>
	public void EnableCalculator()
	{
		calculatorManager.EnableCalculator();
	}
	/// <summary>
	/// Disables the calculator to enable it for second shelf of game.
	/// </summary>
	public void DisableCalculator()
	{
		calculatorManager.DisableCalculator();
	}
	/// <summary>
	/// Enables the cash box to let customer eneter due cash.
	/// </summary>
	public void EnableCashBox()
	{
		cashBox.EnableCashBox();
	}
	/// <summary>
	/// Disables the cash box to use it for second shelf of game.
	/// </summary>
	public void DisableCashBox()
	{
		cashBox.DisableCashBox();
	}
	/// <summary>
	/// Disables the credit card machine to enable for customer.
	/// </summary>
	public void DisableCreditCardMachinePopUp()
	{
		creditCardMachine.DisableMachine();
	}
	/// <summary>
	/// Resets the item on machine.
	/// </summary>
	public void ResetItemOnMachine()
	{
		itemOnMachine.ResetItemOnMachine();
	}
	/// <summary>
	/// Sets the total on calcultor.
	/// </summary>
	/// <param name="cost">Cost.</param>
	public void SetTotalOnCalcultor(float cost)
	{
		calculatorManager.SetTotalCostText(cost);
	}
	/// <summary>
	/// Sets the payment on calculator.
	/// </summary>
	/// <param name="cost">Cost.</param>
	public void SetPaymentOnCalculator(float cost)
	{
		calculatorManager.SetPaymentCostText(cost);
	}
	/// <summary>
	/// Sets the balance on calculator.
	/// </summary>
	/// <param name="cost">Cost.</param>
	public void SetBalanceOnCalculator(float cost)
	{
		calculatorManager.SetBalanceCostText(cost);
	}

	/// <summary>
	/// Sets the credit card on machine to get customer payment.
	/// </summary>
	public void SetCreditCardOnTableMachine()
	{
		creditCard.gameObject.transform.SetParent(cardMachineOnTable.gameObject.transform);
		cardMachineOnTable.thisCard = creditCard.gameObject;
		iTween.MoveTo(creditCard.gameObject, iTween.Hash("position", creditCardPositionOnMachine, "time", 1.0f, "islocal", true));
		iTween.RotateTo(creditCard.gameObject, iTween.Hash("rotation", creditCardRotationOnMachine, "time", 1.0f, "islocal", true));
		iTween.ScaleTo(creditCard.gameObject, iTween.Hash("scale", creditCardScaleOnMachine, "time", 1.0f, "islocal", true));
		cardMachineOnTable.EnableCardMachinePopUp();
	}
	/// <summary>
	/// Delivers the credit card to customer after payment completion over machine.
	/// </summary>
	public void DeliverCreditCardToCustomer()
	{
		if (SoundController._soundController)
		{
			SoundController._soundController.Play_CreditCardDeliverToCustomer();
		}
		StartCoroutine("DeliverCreditCardToCustomer_E");
	}


	IEnumerator DeliverCreditCardToCustomer_E()
	{
		creditCard.gameObject.transform.SetParent(customerScript.gameObject.transform);
		iTween.MoveTo(creditCard.gameObject, iTween.Hash("position", creditCardDefaultPositionOnCustomer, "time", 1.0f, "islocal", true));
		iTween.RotateTo(creditCard.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 1.0f, "islocal", true));
		yield return new WaitForSeconds(1.0f);
		// The card shrinks only after the 1 second move has finished. SendCustomer waits until the
		// shrink is done.
		iTween.ScaleTo(creditCard.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.5f);
		cardMachineOnTable.ResetReceipt();
		isCustomerServedSuccesfully = true;
		SendCustomer();
		// The card is hidden after SendCustomer, once its scale has already reached zero.
		creditCard.gameObject.SetActive(false);


	}
	/// <summary>
	/// Enables the credit card for delivery to customer.
	/// </summary>
	public void EnableCreditCardForCustomer()
	{
		StartCoroutine("EnableCreditCardForCustomer_E");
	}
	/// <summary>
	/// Gets corouting to enable credit card for delivery.
	/// </summary>
	/// <returns>The credit card for customer e.</returns>
	IEnumerator EnableCreditCardForCustomer_E()
	{
		// Staggered so that the receipt shows before the card becomes available for delivery.
		yield return new WaitForSeconds(0.5f);
		cardMachineOnTable.GenerateReceipt();
		yield return new WaitForSeconds(0.5f);
		creditCard.EnableCreditCardForDilivery();
	}

	/// <summary>
	/// Sets the mobile on NFC machine to start customer payment.
	/// </summary>
	public void SetMobileOnNFCMachine()
	{
		if (SoundController._soundController)
		{
			SoundController._soundController.Play_NFCMachine();
		}
		mobile.transform.SetParent(nfcMachine.gameObject.transform);
		nfcMachine.thisMobile = mobile.gameObject;
		iTween.MoveTo(mobile.gameObject, iTween.Hash("position", mobilePositionOnNFCMachine, "time", 1.0f, "islocal", true));
		nfcMachine.GenerateReceipt();
	}
	/// <summary>
	/// Delivers the mobile to customer after completion of payments on NFC machine.
	/// </summary>
	public void DeliverMobileToCustomer()
	{
		StartCoroutine("DeliverMobileToCustomer_E");
	}
	IEnumerator DeliverMobileToCustomer_E()
	{
		mobile.gameObject.transform.SetParent(customerScript.gameObject.transform);
		iTween.MoveTo(mobile.gameObject, iTween.Hash("position", mobileDefaultPositionOnCustomer, "time", 1.0f, "islocal", true));
		yield return new WaitForSeconds(1.0f);
		iTween.ScaleTo(mobile.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		// Unlike the card path, SendCustomer is called as soon as the shrink starts, without
		// waiting for it to finish.
		nfcMachine.ResetReceipt();
		isCustomerServedSuccesfully = true;
		SendCustomer();
	}
	#endregion

	#region Hint Implements

	/// <summary>
	/// Sets the hand hint.
	/// </summary>
	/// <param name="hintParent">Hint parent.</param>
	/// <param name="hintPosition">Hint position.</param>
	public void SetHandHint(GameObject hintParent, Vector3 hintPosition)
	{

		hint_GO.transform.SetParent(hintParent.transform);
		hint_GO.transform.localScale = Vector3.one * 0.6f;
		MoveHintFunction(hintPosition);
	}


	/// <summary>
	/// Sets the hand hint on item machine.
	/// </summary>
	public void SetHandHintOnItemOnMachine()
	{
		hint_GO.transform.SetParent(itemOnMachine.gameObject.transform);
		hint_GO.transform.localScale = Vector3.one * 0.6f;
		MoveHintFunction(hintPositionOnItemMachine);
	}
	/// <summary>
	/// Sets the hand hint on wallet.
	/// </summary>
	public void SetHandHintOnWallet()
	{
		hint_GO.transform.SetParent(wallet.gameObject.transform);
		hint_GO.transform.localScale = Vector3.one * 0.6f;
		MoveHintFunction(hintPositionOnWallet);
	}
	/// <summary>
	/// Sets the hand hint on credit card.
	/// </summary>
	public void SetHandHintOnCreditCard()
	{
		hint_GO.transform.SetParent(creditCard.gameObject.transform);
		MoveHintFunction(hintPositionOnCreditCard);
	}
	/// <summary>
	/// Sets the hand hint on mobile.
	/// </summary>

	public void SetHandHintOnMobile()
	{
		hint_GO.transform.SetParent(mobile.gameObject.transform);
		MoveHintFunction(hintPositionOnMobile);
	}

	/// <summary>
	/// Enables the first hint on calculator for tutorial only.
	/// </summary>
	public void EnableFirstHintOnCalculator()
	{
		if (isTutorial)
		{
			t_Manger.DisableFocus();
		}
		calculatorManager.EnableHintForFirstTime();
	}


	/// <summary>
	/// Sets the hand hint on cash box.
	/// </summary>
	public void SetHandHintOnCashBox()
	{
		SetBalanceOnCalculator(customerScript.myOrderRemainingDueAmount);
		hint_GO.transform.SetParent(cashBox.gameObject.transform);
		MoveHintFunction(Vector3.zero);
		hint_GO.transform.localScale = Vector3.one * 0.6f;
		hint_GO.transform.localPosition = Vector3.zero;
		// World-space loop from the cash box to the wallet. It keeps running until DisableHandHint
		// stops the hint's tweens.
		iTween.MoveTo(hint_GO, iTween.Hash("position", wallet.transform.position, "time", 2.0f, "looptype", "loop"));
		if (isTutorial)
		{
			t_Manger.EnableRemaininAmountPopUp();
		}
	}

	/// <summary>
	/// Sets the hand hint on card machine table to hint the index customer where to pay.
	/// </summary>
	public void SetHandHintOnCardMachineTable()
	{
		hint_GO.transform.SetParent(cardMachineOnTable.gameObject.transform);
		MoveHintFunction(hintPositionCreditCardForCustomer);
		hint_GO.transform.localScale = Vector3.one * 0.6f;
		Debug.Log("Hint Poaition On Credit Card for Customer" + hintPositionCreditCardForCustomer);
	}

	/// <summary>
	/// Disables the hand hint.
	/// </summary>
	public void DisableHandHint()
	{
		// Tweens are stopped before the hint is hidden, so a looping move does not carry on while
		// it is inactive.
		iTween.Stop(hint_GO);
		hint_GO.SetActive(false);
	}

	/// <summary>
	/// Enable  Or disable Hints.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void IsGameHintAvailable(bool flag)
	{
		hint_GO.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = flag;
	}

	/// <summary>
	/// Moves the hint function from on position to another if Game hint is available.
	/// </summary>
	/// <param name="position">Position.</param>
	void MoveHintFunction(Vector3 position)
	{
		// When hints are off, the hint is re-parented but never shown or moved.
		if (isGameHintAvailable)
		{
			hint_GO.SetActive(true);
			iTween.MoveTo(hint_GO, iTween.Hash("position", position, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			// Read right after the tween starts, so this is the position at the start of the move,
			// not the target.
			hintPositionInGame = hint_GO.transform.localPosition;
		}

	}

	#endregion

	#region Class Implementations
	/// <summary>
	/// Gets the orders per customer.
	/// </summary>
	public void GetOrdersPerCustomer()
	{
		// Integer division. Any remainder is handled in GenerateCustomerOrderCombination. A
		// totalCustomerCount of zero throws here.
		ordersPerCustomer = levelManager.currentLevelInfo.totalOrderCount / levelManager.currentLevelInfo.totalCustomerCount;
	}
	/// <summary>
	/// Generates the customer order combination such as 3 Oders in first customer.
	/// Exaple 
	/// 		6 Orders and 4 Customers.
	/// 		Customer 1 have 2 Orders.
	/// 		Customer 2 have 2 Orders.
	/// 		Customer 3 have 1 Order.
	/// 		Customer 4 have 1 Order.
	/// </summary>
	public void GenerateCustomerOrderCombination()
	{
		int totalCustomerCount = levelManager.currentLevelInfo.totalCustomerCount;
		int totalOrderCount = levelManager.currentLevelInfo.totalOrderCount;
		for (int i = 0; i < totalCustomerCount; i++)
		{
			// The remainder is spread one extra order at a time across the first customers.
			// Example: 7 orders and 3 customers gives 7/3 = 2 with remainder 1, so the combination
			// is 3, 2, 2. The 6-and-4 example above gives 2, 2, 1, 1.
			if (i < totalOrderCount % totalCustomerCount)
			{
				customerOrderCombination.Add(ordersPerCustomer + 1);
			}
			else {
				customerOrderCombination.Add(ordersPerCustomer);
			}
		}
	}


	#endregion
	#region Re-Arrange Orders With Powers
	/// <summary>
	/// Robots the auto serve customer when customer is not leaving any time from gameplay.
	/// </summary>
	public void RobotAutoServe()
	{
		// Powers only act on a customer who is standing at the counter and not leaving. Otherwise
		// the press does nothing and costs nothing.
		if (customerScript.isOnPositionToBuy && !customerScript.isLeaving)
		{
			if (myCurrentRobotsCount > 0)
			{
				if (SoundController._soundController)
				{
					SoundController._soundController.Play_CustomerAutoServed();
				}
				myCurrentRobotsCount--;
				MyPrefs.SetInt(MyConstants.MYCURRENT_ROBOTSCOUNT, myCurrentRobotsCount);
				uiManager.SetRobotsCountText(myCurrentRobotsCount);
				isCustomerServedSuccesfully = true;
				// A robot counts every ordered item as served, so orders and coins treat the
				// customer as fully served.
				currentOrderItemsServedCount = orderItemsCountForThisCustomer;
				SendCustomer();
			}
			else {
				levelPopUpsManager.EnableStorePopUp();
			}

		}
	}
	/// <summary>
	/// Sets the customer patience to customers patience time function.
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetCustomerPatience(float time)
	{
		customerScript.customerPatience = time;
		// A full bar restarts at scale 1, which the star and coin maths read as full patience.
		customerScript.patienceBarToReduce.transform.localScale = Vector3.one;
		customerScript.StartPatienceBarFunction();
	}
	/// <summary>
	/// Updates the customer patience.
	/// </summary>
	/// <param name="time">Time.</param>
	public void UpdateCustomerPatience(float time)
	{
		if (customerScript.isOnPositionToBuy && !customerScript.isLeaving)
		{
			if (myCurrentCandiesCount > 0)
			{
				// The candy is spent and saved before the patience is updated.
				myCurrentCandiesCount--;
				MyPrefs.SetInt(MyConstants.MYCURRENT_CANDIESCOUNT, myCurrentCandiesCount);
				uiManager.SetCandiesCountText(myCurrentCandiesCount);
				customerScript.UpdateCurrentPatience(time);
			}
			else {
				levelPopUpsManager.EnableStorePopUp();
			}
		}
	}
	#endregion
}
