/*
 * Drives the card machine on the table. It opens the larger machine pop-up and, once payment is
 * done, prints a receipt that slides out and then attaches to the customer's card. Its collider is
 * switched off while the machine is in use, and within this class only ResetReceipt switches it
 * back on.
 */
using UnityEngine;
using System.Collections;

public class CardMachineOnTable : MonoBehaviour {
	public CreditCardMachineManager cardMachineManager;
	Collider2D myCollider;
	public GameObject thisReceipt;
	public GameObject thisCard;
	public Vector3 receiptStoppingPosition;
	public Vector3 receiptDefaultPosition;
	public Vector3 receiptDefaultRotation;
	public Vector3 receiptDefaultScale;

	// Use this for initialization
	void Start () 
	{
		myCollider = this.gameObject.GetComponent<Collider2D> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EnableCardMachinePopUp ()
	{
		// Disabled first so the machine cannot be triggered again while the pop-up is open.
		myCollider.enabled = false;
		cardMachineManager.EnableMachinePopUp ();
	}

	public void DisableCardMachine ()
	{
		myCollider.enabled = false;
	}

	public void GenerateReceipt ()
	{
		StartCoroutine ("GenerateReceipt_E");
	}

	IEnumerator GenerateReceipt_E ()
	{
		if(SoundController._soundController)
		{
		SoundController._soundController.Play_SlipGenerating ();
		}
		iTween.MoveTo (thisReceipt,
		               iTween.Hash
		               ("position", receiptStoppingPosition,
		 "time" , 1.0f,
		                "islocal" , true,
		                "easetype" , iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (1.0f);
		// Reparented after the 1 s slide, so the next local move to Vector3.zero lands the receipt
		// on the card's origin and it follows the card from then on.
		thisReceipt.transform.SetParent (thisCard.transform);
		// Sorting order 5 draws the receipt over the card; ResetReceipt puts it back to -1.
		thisReceipt.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		iTween.MoveTo (thisReceipt,
		               iTween.Hash
		               ("position", Vector3.zero,
		 "time" , 0.3f,
		                "islocal" , true,
		                "easetype" , iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.3f);
		if(SoundController._soundController)
		{
			SoundController._soundController.Stop_SlipGenerating ();
		}
	}

	public void ResetReceipt ()
	{
		myCollider.enabled = true;
		// Returns the receipt to this machine's hierarchy and its stored local transform, ready to
		// print again.
		thisReceipt.transform.SetParent (this.gameObject.transform);
		thisReceipt.GetComponent<SpriteRenderer> ().sortingOrder = -1;
		thisReceipt.transform.localPosition = receiptDefaultPosition;
		thisReceipt.transform.localRotation = Quaternion.Euler (receiptDefaultRotation);
		thisReceipt.transform.localScale = receiptDefaultScale;
	}
}
