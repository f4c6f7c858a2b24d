/*
 * Lets the player drag the customer's phone onto the NFC machine and, once NFCMachineManager marks
 * the operation done, hand it back with a click release. Before that flag is set, the phone
 * follows the pointer; after it is set, a release delivers the phone.
 */
using UnityEngine;

public class Mobile : MonoBehaviour {
	public NFCMachineManager nfcMachine;
	public GamePlayManager gp_Manager;
	public Collider2D myCollider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp ()
	{
		if(nfcMachine.isDoneNFCOperation)
		{
			if(SoundController._soundController)
			{
				SoundController._soundController.Play_MobileDeliverToCustomer ();
			}
			myCollider.enabled = false;
			gp_Manager.DeliverMobileToCustomer ();
			gp_Manager.DisableHandHint ();
		}
	}

	void OnMouseDrag ()
	{
		if(GamePlayManager.isMobileAvailable)
		{
			if(!nfcMachine.isDoneNFCOperation)
			{
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x,Input.mousePosition.y,10));
			}
		}
		else
		{
			gp_Manager.DisableHandHint ();
			gp_Manager.EnableStorePopUp ();
		}
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "NFCMachineOnTable" && !nfcMachine.isDoneNFCOperation)
		{
			if(SoundController._soundController)
			{
				SoundController._soundController.Play_MobileCollectFromCustomer ();
			}
			// The phone's own collider goes off so the contact registers once; NFCMachineManager
			// switches it back on when the receipt is attached.
			myCollider.enabled = false;
			gp_Manager.SetMobileOnNFCMachine ();
		}
	}
}
