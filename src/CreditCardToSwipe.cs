/*
 * Animates the card swipe in the machine pop-up. A click release slides the card across, then
 * points the hand hint at the first character of the amount to key.
 */
using UnityEngine;
using System.Collections;

public class CreditCardToSwipe : MonoBehaviour {
	public Vector3 creditCardSwipingPosition;
	public Vector3 myDefaultPosition;
	public CreditCardMachineManager creditCardMachineManager;
	// Use this for initialization

	void OnEnable ()
	{

	}

	void Start ()
	{
		// The starting local position is recorded once, so ResetSwipeCardOnMachine always returns
		// the card here.
		myDefaultPosition = this.gameObject.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp ()
	{
		// The collider goes off at once so one release starts only one swipe; the reset and the
		// manager's swipe hint switch it back on.
		this.gameObject.GetComponent<Collider2D> ().enabled = false;
		if(SoundController._soundController)
		{
			SoundController._soundController.Play_CreditCardSwipe ();
		}
		StartCoroutine ("SwipeCard_E");
	}

	IEnumerator SwipeCard_E ()
	{
		iTween.MoveTo (this.gameObject,
		               iTween.Hash 
		               ("position", creditCardSwipingPosition,
		 "time" , 0.5f,
		                "islocal" , true,
		                "easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		// Runs after the 0.5 s slide, by which time EnableMachinePopUp has already set the amount
		// string.
		creditCardMachineManager.EnableHintOnFirstButton ();
		if(SoundController._soundController)
		{
			SoundController._soundController.Stop_CreditCardSwipe ();
		}
	}

	public void ResetSwipeCardOnMachine ()
	{
		this.gameObject.transform.localPosition 		=		myDefaultPosition;
		this.gameObject.GetComponent<Collider2D> ().enabled = true;
	}
}
