/*
 * Prints the receipt for an NFC payment. The receipt slides out and attaches to the phone, and
 * only then is the operation marked done and the phone made clickable again. ResetReceipt returns
 * the receipt to the machine and clears the flag for the next payment.
 */
using UnityEngine;
using System.Collections;

public class NFCMachineManager : MonoBehaviour {
	public Vector3 mobileDefaultPosition;
	public GameObject thisMobile;
	public Vector3 receiptStoppingPosition;
	public Vector3 receiptDefaultPosition;
	public Vector3 receiptDefaultRotation;
	public Vector3 receiptDefaultScale;
	public GameObject thisReceipt;
	public GamePlayManager gp_Manager;
	public bool isDoneNFCOperation;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void GenerateReceipt ()
	{
		if(SoundController._soundController)
		{
			SoundController._soundController.Play_SlipGenerating ();
		}
		StartCoroutine ("GenerateReceipt_E");
	}

	IEnumerator GenerateReceipt_E ()
	{
		// No ease type is passed for this slide, so iTween's default easing applies.
		iTween.MoveTo (thisReceipt,
		               iTween.Hash 
		               ("position", receiptStoppingPosition,
		 "time" , 0.5f,
		 "islocal" , true));
		yield return new WaitForSeconds (0.5f);		
		// Reparented so the following local move to Vector3.zero lands the receipt on the phone's
		// origin; the draw order is raised from the -1 that ResetReceipt sets.
		thisReceipt.transform.SetParent (thisMobile.transform);
		thisReceipt.GetComponent<SpriteRenderer>().sortingOrder = 4;
		if(SoundController._soundController)
		{
			SoundController._soundController.Stop_SlipGenerating ();
		}
		iTween.MoveTo (thisReceipt,
		               iTween.Hash 
		               ("position", Vector3.zero,
		 "time" , 0.3f,
		                "islocal" , true,
		                "easetype" , iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.3f);	
		// Set only after both slides, so Mobile ignores releases until the receipt sits on the
		// phone.
		isDoneNFCOperation	=	true;
		thisMobile.GetComponent<Collider2D>().enabled = true;
	}

	public void ResetReceipt ()
	{
		isDoneNFCOperation	=	false;
		thisReceipt.transform.SetParent (this.gameObject.transform);
		thisReceipt.GetComponent<SpriteRenderer>().sortingOrder = -1;
		thisReceipt.transform.localPosition = receiptDefaultPosition;
		thisReceipt.transform.localRotation = Quaternion.Euler (receiptDefaultRotation);
		thisReceipt.transform.localScale = receiptDefaultScale;
	}
}
