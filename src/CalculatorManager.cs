/*
 * Runs a shop calculator in which the player must key each item's cost exactly as it appears in
 * itemCostText, one character at a time, and then add the items up. UpdateDisplayText accepts only
 * the key that matches the next cost character and moves the hand hint to the following button.
 * AddButton stores a complete entry in valuesToCalculate and writes it to the history. TotalButton
 * sums the stored entries and passes the sum to GamePlayManager. doneTotal locks keying after a
 * total until ClearButton or ResetCalculator runs, and the static valueAdded blocks keying from
 * the moment AddButton sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CalculatorManager : MonoBehaviour {
	public TextMesh itemCostText;
	public TextMesh calculatorDisplayText;
	public TextMesh calculatorHistoryText;
	public int historyTextLength;
	/// <summary>
	/// Position of the next expected character in itemCostText, which is also the number of
	/// characters keyed so far for the current item.
	/// </summary>
	int displayTextIndex;
	float keyedValue;
	List <float> valuesToCalculate =  new List<float>();
	float sum;
	/// <summary>
	/// Static, so every instance shares it; in this class only AddButton sets it, and no method
	/// here clears it.
	/// </summary>
	public static bool valueAdded;
	bool doneTotal;
	public GamePlayManager gp_Manager;
	public Vector3 myStartingPosition;
	public Vector3 myStoppingPosition;
	public Vector3 hintPositionOnCalculatorButtons;
	public GameObject totalButton;
	/// <summary>
	/// Static; TotalButton does nothing while it is false, and ClearButton sets it to true after a
	/// total.
	/// </summary>
	public static bool canTotal = false;

	public GameObject addButton;
	public GameObject[] calculatorButtons;
	/// <summary>
	/// True while the display still holds the prompt text from ResetCalculator, so the first
	/// matching key wipes the prompt.
	/// </summary>
	bool isFirstValue = true;

	void Start () 
	{
		valuesToCalculate		=	new List<float>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AddButton ()
	{
		// An entry is complete when the display is one character shorter than itemCostText, the
		// same length UpdateDisplayText waits for before it hints at Add.
		if(!doneTotal && calculatorDisplayText.text.Length == itemCostText.text.Length-1)
		{
			// Parsed with the invariant culture, so a '.' keyed from the cost text reads as the
			// decimal point whatever the device locale.
			keyedValue				=		float.Parse(calculatorDisplayText.text, System.Globalization.CultureInfo.InvariantCulture);
			valuesToCalculate.Add (keyedValue);
			valueAdded				=		true;
			DisableAddButton();
			// UpdateHistoryText also clears the display and sets displayTextIndex to zero, which
			// readies the calculator for the next item.
			UpdateHistoryText();
			ClearCalculatorDisplayText();
			ClearItemCostText();
		}
	}

	public void ClearButton ()
	{
		Debug.Log ("-- Clear Char --");
		if(!doneTotal)
		{
			// Only what was keyed for this item is taken back; the prompt text is not keyed text.
			if(displayTextIndex > 0)
			{
				calculatorDisplayText.text = calculatorDisplayText.text.Remove(calculatorDisplayText.text.Length-1);
				displayTextIndex --;
				// Reads the character after the removed one.
				Debug.Log (" -- Display Index -- "+displayTextIndex+" -- ItemCost Value --"+itemCostText.text[displayTextIndex+1]);
					// Points the hint back at the character just removed: the last button for a '.',
					// as in UpdateDisplayText, else the button indexed by the digit's value.
					gp_Manager.SetHandHint (calculatorButtons[itemCostText.text[displayTextIndex] == '.' ? calculatorButtons.Length-1 : int.Parse(itemCostText.text[displayTextIndex].ToString())].gameObject, hintPositionOnCalculatorButtons);
			}
		}
		else
		{
			// After a total, Clear wipes both texts and reopens keying and totalling;
			// valuesToCalculate is left as it is.
			calculatorDisplayText.text		=		string.Empty;
			calculatorHistoryText.text		=		string.Empty;
			displayTextIndex			=		0;
			doneTotal					=		false;
			canTotal					=		true;
		}
	}

	public void TotalButton ()
	{
		if(!doneTotal && canTotal)
		{
			// A complete entry still on the display is added here, so the last item needs no press
			// of Add before Total.
			if(calculatorDisplayText.text.Length == itemCostText.text.Length-1)
			{
				keyedValue				=		float.Parse(calculatorDisplayText.text, System.Globalization.CultureInfo.InvariantCulture);
				valuesToCalculate.Add (keyedValue);
				UpdateHistoryText();
			}
			// The sum starts at zero on each total, so a second total bills the same amount.
			if(valuesToCalculate.Count > 0)
			{
				sum						=		0;
				for (int i = 0; i < valuesToCalculate.Count; i++) 
				{
					sum 					= 		sum + valuesToCalculate[i];
				}
				calculatorDisplayText.text 	=		sum.ToString();
				doneTotal					=		true;
			}
			// Called whenever the guards pass, even with nothing to sum; in that case sum keeps
			// the value it last held.
			gp_Manager.CustomerOrderTotalBill (sum);
		}
	}
	
	/// <summary>
	/// These Enable and Disable methods only move the hand hint; they do not change whether a
	/// button responds.
	/// </summary>
	public void EnableTotalButton ()
	{
		gp_Manager.SetHandHint(totalButton, hintPositionOnCalculatorButtons);
	}

	public void EnableAddButton ()
	{
		gp_Manager.SetHandHint(addButton, hintPositionOnCalculatorButtons);
	}

	public void DisableAddButton ()
	{
		gp_Manager.SetHandHintOnItemOnMachine ();
	}

	public void UpdateDisplayText (char value)
	{
		if(!doneTotal && !valueAdded)
		{
			// A key counts only if it equals the cost character at displayTextIndex; any other key
			// is ignored without feedback.
			if(displayTextIndex < itemCostText.text.Length && value == itemCostText.text[displayTextIndex])
			{
				if(isFirstValue)
				{
					calculatorDisplayText.text = string.Empty;
					isFirstValue = false;
				}
				// Before the key is appended, the hint moves to the button for the next character:
				// the last button for '.', otherwise the button at the digit's value. For a
				// four-character cost text beginning '2.5' whose fourth character is not a point,
				// '2' hints the last button, '.' hints calculatorButtons[5], and '5' sets no hint
				// because index 2 is not below 4 - 2.
				if(itemCostText.text[displayTextIndex+1] == '.')
				{
					gp_Manager.SetHandHint(calculatorButtons[calculatorButtons.Length-1].gameObject, hintPositionOnCalculatorButtons);
				}
				else if( displayTextIndex < itemCostText.text.Length - 2)
				{
					gp_Manager.SetHandHint (calculatorButtons[int.Parse(itemCostText.text[displayTextIndex+1].ToString())].gameObject, hintPositionOnCalculatorButtons);
				}
				calculatorDisplayText.text += value;	
				displayTextIndex ++; 
			}
			// Checked on every key, matching or not, so the Add hint appears once the display is
			// one character short of the cost text.
			if(calculatorDisplayText.text.Length == itemCostText.text.Length-1)
			{
				EnableAddButton();
			}
		}
	}

	public void UpdateHistoryText ()
	{
		// Once the history is longer than historyTextLength, only its last historyTextLength
		// characters are kept before the new entry is appended; with a limit of 10 and a
		// 14-character history, the first 4 characters are dropped.
		if(calculatorHistoryText.text.Length > historyTextLength)
		{
			calculatorHistoryText.text = calculatorHistoryText.text.Remove(0,calculatorHistoryText.text.Length-historyTextLength);
			calculatorHistoryText.text += keyedValue+" + ";
		}
		else
		{
			calculatorHistoryText.text += keyedValue+" + ";
		}
		ResetCalculatorText();
	}

	public void ClearCalculatorDisplayText ()
	{
		calculatorDisplayText.text = string.Empty;
	}

	void ResetCalculatorText ()
	{
		calculatorDisplayText.text 	= 			string.Empty;
		displayTextIndex			=			0;

	}

	void ClearItemCostText ()
	{
		itemCostText.text			=			string.Empty;
	}

	/// <summary>
	/// The Set...CostText methods overwrite the display or the history with a labelled amount,
	/// replacing any keyed text.
	/// </summary>
	public void SetPaymentCostText (float cost)
	{
		calculatorDisplayText.text	=			"CUSTOMER PAID => "+cost;
	}

	public void SetBalanceCostText (float cost)
	{
		calculatorDisplayText.text	=			"RETURN AMOUNT => "+cost;
	}

	public void SetTotalCostText (float cost)
	{
		calculatorHistoryText.text	=			"TOTAL AMOUNT => "+cost;
	}

	public void EnableCalculator ()
	{
		this.gameObject.SetActive (true);
		// Snaps to myStartingPosition before sliding, so each opening plays the same 0.5 s slide
		// in local space.
		this.gameObject.transform.localPosition = myStartingPosition;
		iTween.MoveTo (this.gameObject,
		               iTween.Hash 
		               ("time" , 0.5f,
		 "position" , myStoppingPosition,
		                "islocal" , true,
		                "easeType" , iTween.EaseType.easeOutBack));
	}

	public void DisableCalculator ()
	{
		// State is reset before the 0.5 s slide back out; the object stays active.
		ResetCalculator ();
		iTween.MoveTo (this.gameObject,
		               iTween.Hash 
		               ("time" , 0.5f,
		 "position" , myStartingPosition,
		                "islocal" , true,
		                "easeType" , iTween.EaseType.easeInBack));
	}

	/// <summary>
	/// Returns all keying and summing state to its starting values; the static valueAdded and
	/// canTotal are not touched here.
	/// </summary>
	public void ResetCalculator ()
	{
		calculatorDisplayText.text	=			"ENTER COST HERE!";
		calculatorHistoryText.text	=			string.Empty;
		keyedValue					=			0;
		displayTextIndex			=			0;
		sum							=			0;
		doneTotal					=			false;
		isFirstValue				=			true;
		valuesToCalculate.Clear ();
	}

	public void EnableHintForFirstTime ()
	{
		// Points the hint at the button for the cost character at displayTextIndex, which is the
		// first character after a reset.
		gp_Manager.SetHandHint (calculatorButtons[int.Parse(itemCostText.text[displayTextIndex].ToString())].gameObject, hintPositionOnCalculatorButtons);
	}
}
