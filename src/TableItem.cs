/*
 * Places a table item on the weighing machine when clicked. This only happens if the item is
 * available, still needed by the order, and no other item is being served. The click shows its
 * machine sprite and price, marks it as no longer required and sets the shared serving flags that
 * ItemOnMachineScript clears after serving.
 */
using UnityEngine;

public class TableItem : MonoBehaviour {

	public Sprite				itemSpriteOnTable;
	public Sprite				itemSpriteOnMachine;
	public Sprite				itemSpriteInOrderPopUp;

	public float 				itemPrice;

	public int					myCategoryID;
	public int					myItemID;
	public string				myCategoryName;

	public WeightMachineScript	weightMachineScript;
	public GamePlayManager		gp_Manager;
	public ItemOnMachineScript	itemOnMachine;



	public bool					isItemRequired;
	public bool					isItemAvailable = true;


	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnMouseUp () {
		// isServing stops a second item from going on the machine while one is already there.
		if (isItemAvailable && isItemRequired && !GamePlayManager.isServing) {
			weightMachineScript.AssignItemSpriteOnMachine (itemSpriteOnMachine, itemPrice);
			// Clearing isItemRequired stops the same item from being placed twice.
			isItemRequired = false;
			GamePlayManager.isServing = true;
			ItemOnMachineScript.itemIsOnMachine = true;
			itemOnMachine.UpdateOnMachineCategoryItem (myCategoryID, myItemID);
			// first time item served so we need to enable a hint animation or else camera hint
			gp_Manager.EnableFirstHintOnCalculator ();
		} 
	}
}
