/*
 * Makes a sprite calculator key: pressing shows the pressed sprite, and releasing plays a sound,
 * locks input briefly, restores the sprite and forwards the press to the manager by message name.
 */
using UnityEngine;
using System.Collections;

public class CalculatorButton : MonoBehaviour {

	public Sprite normalSprite;
	public Sprite pressedSprite;
	SpriteRenderer thisSpriteRenderer;
	public bool hasNumericValue;
	public bool isSpecialButton;
	public char myNumericValue;
	public string functionToCall;

	public GameObject calculatorManager;

	/// <summary>
	/// Static, so one press locks every button until EnableClick resets it.
	/// </summary>
	static bool isClickable = true;

	void Start () {
		thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	void Update () {
	
	}

	void OnMouseDown () {
		if (isClickable) {
			thisSpriteRenderer.sprite = pressedSprite;
		}
	}

	void OnMouseUp () {
		if (isClickable) {
			if (SoundController._soundController) {
				SoundController._soundController.Play_CalculatorButton ();
			}
			isClickable = false;
			StartCoroutine ("EnableClick");
			thisSpriteRenderer.sprite = normalSprite;
			// Numeric keys send their char only while an item is on the machine; otherwise,
			// buttons marked special call the function with no argument.
			if (hasNumericValue && ItemOnMachineScript.itemIsOnMachine) {
				calculatorManager.SendMessage (functionToCall, myNumericValue);
			} else if (isSpecialButton) {
				calculatorManager.SendMessage (functionToCall);
			}
		}
	}

	IEnumerator EnableClick () {
		yield return new WaitForSeconds (0.1f);
		isClickable = true;
	}
}
