/*
 * Backs the special-offer popup: buying plays the purchase sound and forwards to the purchase
 * component, and closing hides it through the popups script.
 */
using UnityEngine;

public class SpecialOffer : MonoBehaviour {

	public MyInAppPurchase myInAppPurchase;

	public GameObject thisPopUp;

	public PopUps myPopUpScript;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SpecialPackage()
	{
		Debug.Log ("-- SpecialPackage --");
		if (SoundController._soundController) {
			SoundController._soundController.Play_StorePurchase ();
		}
		myInAppPurchase.SpecialPackage ();
	}

	public void CrossButton()
	{
		myPopUpScript.DisablePopUpFunction ();
	}
}
