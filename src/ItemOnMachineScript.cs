/*
 * Serves the item on the weighing machine into the customer's basket. TableItem places an item,
 * sets the static itemIsOnMachine flag and calls UpdateOnMachineCategoryItem. Once the calculator
 * has a value, a click copies the sprite into a new basket object, clears the machine and tells
 * the GamePlayManager which item was served. The copy shrinks, moves to the centre and is then
 * reparented into the customer's basket, filling slots in turn. ClearBasketItemsList destroys
 * every copy and resets the slot index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemOnMachineScript : MonoBehaviour {

	private SpriteRenderer			mySpriteRenderer;
	public GamePlayManager			gp_Manager;
	private int 					thisCategoryID;
	private int 					thisItemID;

	public List<GameObject> 		basketItemsList;
	private GameObject 				basketItem;
	public Vector3[] 				basketItemsPositionsList;
	public Vector3 					centrePositionForBasketItem;

	public string					sortingLayerForBasketItem;
	public int 						basketItemPositionIndex;
	public int 						sortingOrderForBasketItem;

	public WeightMachineScript		weightMachine;
	public bool						isFirtItem = true;

	/// <summary>
	/// This is static and shared by all instances. TableItem sets it when an item is placed, and
	/// the click here clears it after serving.
	/// </summary>
	public static bool				itemIsOnMachine = false;

	void Start () {
		mySpriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	void Update () {
		
	}

	void OnMouseUp () {
		// Serving needs both an item on the machine and a calculator value; otherwise the click
		// does nothing.
		if (itemIsOnMachine && CalculatorManager.valueAdded) {

			// The copy takes the current sprite, so it must be built before the sprite is cleared
			// below.
			GenerateBasketItem ();

			mySpriteRenderer.sprite = null;

			itemIsOnMachine = false;

			gp_Manager.DisableHandHint ();

			gp_Manager.ItemServed (thisCategoryID, thisItemID);

			weightMachine.ResetMachineBase ();

			// Clearing both flags lets TableItem accept the next item.
			CalculatorManager.valueAdded = false;
			GamePlayManager.isServing = false;
		}
	}


	public void UpdateOnMachineCategoryItem (int _category, int _item) {
		// Only the first item since the last reset enables the calculator; ResetItemOnMachine sets
		// the flag again.
		if (isFirtItem) {
			isFirtItem = false;
			gp_Manager.EnableCalculator ();
		}
		thisCategoryID = _category;
		thisItemID = _item;
	}


	public void ResetItemOnMachine () {
		mySpriteRenderer.sprite = null;
		isFirtItem = true;
	}


	void GenerateBasketItem () {
		// The copy is placed at this object's local origin with unit scale, so it starts exactly
		// over the item on the machine.
		basketItem = new GameObject ();
		basketItem.transform.parent = gameObject.transform;
		basketItem.transform.localScale = Vector3.one;
		basketItem.transform.localPosition = Vector3.zero;
		basketItem.AddComponent <SpriteRenderer> ().sprite = mySpriteRenderer.sprite;
		SpriteRenderer sr = basketItem.GetComponent <SpriteRenderer> ();
		sr.sortingLayerName = sortingLayerForBasketItem; 
		sr.sortingOrder = sortingOrderForBasketItem;

		basketItemsList.Add (basketItem);

		MoveItemToBasket ();
	}

	public void MoveItemToBasket () {
		StartCoroutine ("MoveItemToBasket_E");
	}

	IEnumerator MoveItemToBasket_E () {

		iTween.ScaleTo (basketItem, iTween.Hash("scale", Vector3.one * 0.75f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		if (SoundController._soundController) {
			SoundController._soundController.Play_ItemInBasket ();
		}

		iTween.MoveTo (basketItem, iTween.Hash ("position", centrePositionForBasketItem, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (.5f);

		// The slot index wraps, so extra items reuse slots from the start; with 3 slots, the
		// fourth item goes back to slot 0.
		if (basketItemPositionIndex >= basketItemsPositionsList.Length) {
			basketItemPositionIndex = 0;
		}

		// SetParent keeps the world position, and the following local-space move is then measured
		// from the basket.
		basketItem.transform.SetParent (gp_Manager.customerScript.myBasket.transform);

		if (SoundController._soundController) {
			SoundController._soundController.Play_ItemInBasket ();
		}

		iTween.MoveTo (basketItem, iTween.Hash ("position", basketItemsPositionsList [basketItemPositionIndex], "time", .5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));

		yield return new WaitForSeconds (.5f);

		// The index only advances after the move finishes.
		basketItemPositionIndex++;
	}

	public void ClearBasketItemsList () {

		// Every copy is destroyed before the list is emptied, so none are left in the scene.
		for (int count = 0; count < basketItemsList.Count; count++) {
			Destroy (basketItemsList [count]);
		}

		basketItemsList.Clear ();
		basketItemPositionIndex = 0;
	}

	public void ClearBasketItemsListFunction () {
		StartCoroutine ("ParentBasketItemsToBasket");
	}

	IEnumerator ParentBasketItemsToBasket () {
		// The clear is delayed by 1 s.
		yield return new WaitForSeconds (1f);

		ClearBasketItemsList ();
	}
}
