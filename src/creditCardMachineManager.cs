/*
 * Runs the card machine pop-up in which the player keys the customer's bill. EnableMachinePopUp
 * resets the machine, reads the bill into totalCostString and hints the swipe card. After the
 * swipe, UpdateDisplayText accepts only the key that matches the next bill character, and Enter
 * becomes usable once the whole string is keyed. EnterButton then closes the pop-up and makes the
 * card ready to hand back to the customer.
 */
using UnityEngine;

public class CreditCardMachineManager : MonoBehaviour {
	public Vector3 myDefaultScale;
	public Vector3 hintPositionOnMachineButtons;
	public Vector3 hintPositionOnCreditCard;
	public TextMesh stringDisplayText;
	public TextMesh costDisplayText;
	/// <summary>
	/// Index of the next expected character in totalCostString, which is also the number of
	/// characters keyed.
	/// </summary>
	public int costIndex;
	public GameObject[] machineButtons;
	public GameObject enterButton;
	public CreditCardToSwipe creditCardToSwipe;
	/// <summary>
	/// doneEnter locks the keypad after Enter; canEnter is true only while the full amount is on
	/// the display.
	/// </summary>
	bool doneEnter, canEnter;
	public GamePlayManager gp_Manager;
	public string totalCostString;
	// Use this for initialization
	void Start () 
	{
		myDefaultScale		=		this.gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void UpdateDisplayText (char value)
	{
		if(!doneEnter)
		{
			if(costIndex < totalCostString.Length && value == totalCostString[costIndex])
			{
				// Trace for a bill of "12.5": '1' hints machineButtons[2], '2' hints the last
				// button for the point, '.' hints machineButtons[5], and '5' sets no hint, brings
				// costIndex to 4 and enables Enter.
				if(costIndex < totalCostString.Length -1)
				{
					if(totalCostString[costIndex+1] == '.')
					{
						gp_Manager.SetHandHint(machineButtons[machineButtons.Length-1].gameObject, hintPositionOnMachineButtons);
					}
					else if(costIndex < totalCostString.Length - 1)
					{
						gp_Manager.SetHandHint (machineButtons[int.Parse(totalCostString[costIndex+1].ToString())].gameObject, hintPositionOnMachineButtons);
					}
				}
				costDisplayText.text += value;	
				costIndex ++; 
				if(costIndex == totalCostString.Length)
				{
					EnableEnterButton();
				}				
			}
		}
	}

	public void EnableMachinePopUp ()
	{
		ResetMachine ();
		Debug.Log (" -- Enabling Big Machine --");
		this.gameObject.SetActive (true);
		// Scale starts at zero so the pop-up grows to full size over 0.5 s.
		this.gameObject.transform.localScale = Vector3.zero;
		// Taken from the customer's bill as float.ToString, so the string may hold a decimal
		// point, written '.' whatever the device's locale, as the machine's last button.
		totalCostString = gp_Manager.customerScript.myOrderTotalBillAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
		iTween.ScaleTo (this.gameObject, 
		                iTween.Hash 
		                ("time" , 0.5f,
		 "scale" , Vector3.one,
		                 "islocal" , true,
		                 "easeType" , iTween.EaseType.easeOutBack));
		SetHintOnCreditCardToSwipe ();
	}

	public void DisableMachine ()
	{
		iTween.ScaleTo (this.gameObject, 
		                    iTween.Hash 
		                    ("time" , 0.5f,
		 "scale" , Vector3.zero,
		 "islocal" , true,
		 "easeType" , iTween.EaseType.easeInBack));
	}

	public void ResetMachine ()
	{
		creditCardToSwipe.ResetSwipeCardOnMachine ();
		costIndex							=			0;
		doneEnter							=			false;
		costDisplayText.text							=			string.Empty;
	}

	public void EnableHintOnFirstButton ()
	{
		// Uses the character at costIndex, which is zero after ResetMachine, so the hint points at
		// the bill's first character.
		gp_Manager.SetHandHint (machineButtons[int.Parse(totalCostString[costIndex].ToString())].gameObject, hintPositionOnMachineButtons);
	}

	void SetHintOnCreditCardToSwipe ()
	{
		creditCardToSwipe.GetComponent<Collider2D> ().enabled = true;
		gp_Manager.SetHandHint (creditCardToSwipe.gameObject, hintPositionOnCreditCard);
	}

	public void EnterButton ()
	{
		// Both flags are set on the first accepted press, so further presses do nothing until
		// ResetMachine clears doneEnter and the amount is keyed in full again.
		if(!doneEnter && canEnter)
		{
			canEnter										=			false;
			doneEnter										=			true;
			DisableMachine ();
			gp_Manager.SetHandHintOnCardMachineTable ();
			gp_Manager.EnableCreditCardForCustomer ();
		}
	}

	public void ClearButton ()
	{
		if(!doneEnter)
		{
			if(costDisplayText.text.Length > 0)
			{
				costDisplayText.text = costDisplayText.text.Remove(costDisplayText.text.Length-1);
				costIndex --;
				// The amount is short again, so Enter waits until it is typed in full.
				DiableEnterButton ();
			}
			// Keeps costIndex from going below zero.
			if(costIndex < 0)
			{
				costIndex = 0;
			}
		}
	}

	public void EnableEnterButton ()
	{
		canEnter = true;
		gp_Manager.SetHandHint (enterButton, hintPositionOnMachineButtons);
	}

	public void DiableEnterButton ()
	{
		canEnter = false;
	}
}
