/*
 * Computes evenly spaced x positions centred on centerPoint, listed from right to left, when A is
 * pressed or Arranged is called.
 */
using UnityEngine;

public class ItemsArrange : MonoBehaviour {
	public int 		numberOfItems;
	public float 	spacing ;
	public float 	centerPoint;		//if offset from 0 then enter in field

	float 			firstPos;      //POS TO FILL ARRAY
	public float[]	posItems;

	void Start () {

	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.A)) {
			Arranged ();
		}
	}

	public void Arranged(){
		// numberOfItems must be at least 1, because index 0 is always written.
		posItems = new float[numberOfItems];
		// Both branches give (n - 1) / 2 * spacing + centerPoint; for example, 4 items with
		// spacing 2 start at 3 and step to 1, -1, -3, and 3 items start at 2.
		if (numberOfItems % 2 == 0) {
			firstPos = (numberOfItems / 2f * spacing) - (spacing / 2) + centerPoint;
			posItems [0] = firstPos;
			Assign ();
		} else {
			firstPos = ((numberOfItems - 1) / 2f * spacing) + centerPoint;
			posItems [0] = firstPos;
			Assign ();
		}
	}

	void Assign () {
		for (int i = 1; i < posItems.Length; i++) {
			posItems [i] = posItems [i - 1] - spacing;
		}
	}
}
