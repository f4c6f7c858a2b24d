/*
 * A keypad button of the card machine. Pressing it shows the pressed sprite. Releasing it restores
 * the normal sprite and sends functionToCall to creditCardMachineManager by SendMessage, with the
 * digit character for numeric buttons and no argument for special ones.
 */
using UnityEngine;
using System.Collections;

public class CreditCardMachineButton : MonoBehaviour {
	public Sprite normalSprite;
	public Sprite pressedSprite;
	SpriteRenderer thisSpriteRenderer;
	public char myNumericValue;
	public string functionToCall;
	public GameObject creditCardMachineManager;
	public bool hasNumericValue;
	public bool isSpecialButton;
	/// <summary>
	/// Static, so one release locks every button of this type for 0.1 s, not only the pressed one.
	/// </summary>
	static bool isClickable  =	true;
	// Use this for initialization
	void Start () {
		thisSpriteRenderer	=		this.gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown ()
	{
		if(isClickable)
		{
			thisSpriteRenderer.sprite = pressedSprite;
		}
	}

	void OnMouseUp ()
	{
		if(isClickable)
		{
			if(SoundController._soundController)
			{
				SoundController._soundController.Play_CreditCardMachineButton ();
			}
			isClickable = false;
			StartCoroutine ("EnableClick");
			thisSpriteRenderer.sprite = normalSprite;
			// A button with neither flag still plays the sound and starts the lock, but sends
			// nothing.
			if(hasNumericValue)
			{
				creditCardMachineManager.SendMessage (functionToCall, myNumericValue);
			}
			else if(isSpecialButton)
			{
				creditCardMachineManager.SendMessage (functionToCall);
			}
		}
	}

	IEnumerator EnableClick ()
	{
		yield return new WaitForSeconds(0.1f);
		isClickable = true;
	}
}
