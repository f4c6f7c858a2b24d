/*
 * Holds the flags for calculator buttons, item serving and the customer cycle. The static flags
 * are shared by all scripts, and the instance flags belong to each component. The four
 * customer-flag methods have empty bodies, so calling them changes nothing.
 */
using UnityEngine;


public class GamePlaySupportScript : MonoBehaviour {

	public static bool		cal_addButtonPressed;
	public static bool		cal_equalButtonPressed;
	public static bool		cal_clearButtonPressed;
	public static bool		cal_dotButtonPressed;
	public static bool 		cal_totalButtonPressed = false;

	/// <summary>
	/// These are static, so every script reads one shared value, and it keeps that value across
	/// scene loads until something resets it.
	/// </summary>
	public static bool		item_isOnMachine;
	public static bool		item_isServedToCustomer;
	public static bool		item_canServeANewItem;

	public static bool		item_allServedToCustomer;

// Bools For Calling Next Customer
	public bool				item_isRequired;
	public bool				customer_isDoneBuying;
	public bool				customer_isLeaving;
	public bool				customer_isOnPositionToBuy;
	public bool				customer_anItemServed;
	public bool				item_isAvailable = true;
	
	public void CustomerIsNotBuyingBools () {
	}

	public void CustomerIsBuyingBools () {
	}

	public void ResetCustomerBools () {
	}

	public void InitCustomerBools () {
	}


}
