/*
 * Collects the string keys for PlayerPrefs settings, shop unlocks and currency counts, plus scene
 * names and web page URLs, so every script uses the same spelling.
 */
using UnityEngine;

public class MyConstants  {


	/// <summary>
	/// PlayerPrefs looks values up by exact string, so changing a key's text leaves values saved
	/// under the old key unread.
	/// </summary>
	public static readonly string KEY_BGSOUND = "BGSound_Key";
	public static readonly string KEY_SFX_SOUND = "SFXSound_Key";

	public static readonly string KEY_APP_IS_LAUNCHED_FIRST_TIME = "FirstTimeLaunch_Key";
	public static readonly string KEY_ISNOT_LANDED_ONMENU_FIRST_TIME = "FirstTimeLandedOn_Key";
	public static readonly string KEY_NO_ADS = "NoAds_Key";

	/// <summary>
	/// static readonly rather than const, so the value is read at run time instead of being copied
	/// into calling code at compile time.
	/// </summary>
	public static readonly string LEVEL = "LevelSelection";

//  SHOP KEYS 
	public static readonly string IS_NFCMACHINE_AVAILABLE = "isNFCMachineAvailable";
	/// <summary>
	/// These keys name the shop unlocks and upgrades.
	/// </summary>
	public static readonly string IS_CREDITCARDMACHINE_AVAILABLE = "isCreditCardMachineAvailable";
	public static readonly string IS_WEIGHTMACHINE_UPGRADED = "isWeightMachineUpgraded";

//	CURRENCIES KEYS 

	public static readonly string MYCURRENT_COINSCOUNT = "myCurrentCoinsCount";
	/// <summary>
	/// These keys hold the saved count of each currency.
	/// </summary>
	public static readonly string MYCURRENT_CANDIESCOUNT = "myCurrentCandiesCount";
	public static readonly string MYCURRENT_ROBOTSCOUNT = "myCurrentRobotsCount";
	public static readonly string MYCURRENT_BASKETSCOUNT = "myCurrentBasketsCount";

// Scene Names 
	public static readonly string GAMEPLAY = "GamePlayNew";
	/// <summary>
	/// Scene names must match the scene assets exactly to be found when loaded by name.
	/// </summary>
	public static readonly string TUTORIAL = "Tutorial";

// Urls 
	public static readonly string RATE_URL = "https://play.google.com/store/apps/details?id=com.examplestudio.sampleapp";
	public static readonly string MORE_URL = "https://play.google.com/store/apps/developer?id=Example+Studio";
	public static readonly string PRIVACY_POLICY = "http://www.studio.example/privacy.html";


}
