/*
 * Lets the player drag the customer's card onto the table machine and, after payment, hand it
 * back. isToDiliverToCustomer separates the two phases: when false, the card follows the pointer
 * and reacts to the machine; when true, the card stays put and a mouse release delivers it.
 */
using UnityEngine;

public class CreditCardOnCustomer : MonoBehaviour {
	public Vector3 positionOnCreditCardMachine;
	public Vector3 rotationOnCreditCardMachine;
	public Vector3 myDefaultPosition;
	public GamePlayManager gp_Manager;
	public Collider2D myCollider;
	public GameObject cardReceipt;
	public bool isToDiliverToCustomer;
	bool donePayment;
	// Use this for initialization

	void OnEnable ()
	{
		// Each time the object is enabled, it starts in the collecting phase with its collider on.
		isToDiliverToCustomer = false;
		myCollider.enabled = true;
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown ()
	{

	}

	void OnMouseUp ()
	{
		if(isToDiliverToCustomer)
		{
			gp_Manager.DeliverCreditCardToCustomer ();
		}
	}

	void OnMouseDrag ()
	{
		if(GamePlayManager.isCreditCardAvailable)
		{
			if(!isToDiliverToCustomer)
			{
				// A depth of 10 in ScreenToWorldPoint places the card 10 units in front of the
				// main camera, under the pointer.
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x,Input.mousePosition.y,10));
			}
		}
		else
		{
			// If no card is available, any drag opens the store pop-up instead.
			gp_Manager.DisableHandHint ();
			gp_Manager.EnableStorePopUp ();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "CardMachineOnTable" && !isToDiliverToCustomer)
		{
			if(SoundController._soundController)
			{
				SoundController._soundController.Play_CreditCardCollectFromCustomer ();
			}
			// Both colliders are switched off so this contact fires only once.
			other.enabled = false;
			myCollider.enabled = false;
			gp_Manager.SetCreditCardOnTableMachine ();
		}
	}

	public void EnableCreditCardForDilivery ()
	{
		// Snaps to its parent's origin before the delivering phase starts.
		this.gameObject.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localRotation = Quaternion.identity;
		myCollider.enabled = true;
		isToDiliverToCustomer = true;
	}

	public void EnableCardCollider ()
	{
		myCollider.enabled = true;
	}
}
