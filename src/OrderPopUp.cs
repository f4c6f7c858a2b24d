/*
 * Lays out the items of a customer's order in a row inside the pop-up. The row is centred on its
 * local x origin at a height of 0.15 and is rearranged whenever an item is removed. AddOrderItem
 * sets sorting and appends the item, and ArrangeOrderItems places the list. Removing the last item
 * allows the calculator total and enables its button.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderPopUp : MonoBehaviour {

	public List<GameObject>		itemsToBuy;

	public int					maxItemsCanOrder;
	public int					itemsCount;

	// distance between even items.
	public float				offsetForEvenItems;

	// for odd items 
	public float				offsetForOddItems;
	
	public float				centrePoint;
	public float				itemsOffset;

	public CalculatorManager	calculatorManagger;

	void Start () {
		
	}
	
	void Update () {
		
	}	

	public void ArrangeOrderItems () {
		int count = itemsToBuy.Count;

		// Even and odd counts give the same first position, (count - 1) / 2 * itemsOffset. For
		// example, 4 items with an offset of 1 start at 1.5 and step left to -1.5, and 3 items
		// start at 1. At least one item is needed, since index 0 is always placed.
		if (count % 2 == 0) {
			// if number is even
			EvenOrderArrangement (count);
		} else if (count % 2 == 1) {
			OddOrderArrangement (count);
		}
	}

	void EvenOrderArrangement (int evenItems) {

		float _firstPosition = evenItems / 2f * itemsOffset - itemsOffset / 2f;

		// Setting the parent keeps the world transform, so the local scale is reset to one after
		// the item is reparented.
		itemsToBuy [0].transform.parent = gameObject.transform;
		itemsToBuy [0].transform.localPosition = new Vector3 (_firstPosition, .15f, 0f);
		itemsToBuy [0].transform.localScale = Vector3.one;

		ArrangeItems (evenItems);
	}

	void OddOrderArrangement (int oddItems) {

		float _firstPosition = (oddItems - 1) / 2f * itemsOffset;

		itemsToBuy [0].transform.parent = gameObject.transform;
		itemsToBuy [0].transform.localPosition = new Vector3 (_firstPosition, .15f, 0);
		itemsToBuy [0].transform.localScale = Vector3.one;

		ArrangeItems (oddItems);
	}

	void ArrangeItems (int arrangeItems) {
		for (int i = 1; i < arrangeItems; i++) {

			itemsToBuy [i].transform.parent = gameObject.transform;
			// Each item is placed from the previous one placed in this pass, so list order runs
			// right to left.
			itemsToBuy [i].transform.localPosition = new Vector3 (itemsToBuy [i - 1].transform.localPosition.x - itemsOffset, .15f, 0);
			itemsToBuy [i].transform.localScale = Vector3.one;
		}
	}

	public void AddOrderItem ( GameObject _item ) {
		SpriteRenderer _gameObjectSpriteRenderer = _item.GetComponent<SpriteRenderer> ();
		// This puts the item on the MainGamePlay layer at order 1, drawing it above lower orders
		// on that layer.
		_gameObjectSpriteRenderer.sortingLayerName = "MainGamePlay";
		_gameObjectSpriteRenderer.sortingOrder = 1;
		itemsToBuy.Add (_item);
	}


	public void RemoveOrderItemAtIndex (int _index) {

		GameObject _item = itemsToBuy [_index];
		itemsToBuy.RemoveAt (_index);
		// The removed item is only hidden, not destroyed.
		_item.SetActive (false);

		if (itemsToBuy.Count > 0) {
			ArrangeOrderItems ();
		} else if (itemsToBuy.Count <= 0) {
			// An empty order unlocks the total by setting the static canTotal flag and enabling
			// the button.
			CalculatorManager.canTotal = true;
			calculatorManagger.EnableTotalButton ();
		}
	}

}
