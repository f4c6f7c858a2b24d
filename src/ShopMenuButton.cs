/*
 * Shows one shop tab and hides the others: ChangeMenu walks three parallel arrays by index and
 * activates only the entry at ButtonOnImageIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenuButton : MonoBehaviour {

	public GameObject[] ButtonEnabledImages;
	public Image[] ButtonDisabledImages;

	public GameObject[] MenuItems;


	public int ButtonOnImageIndex;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeMenu()
	{
		// All three arrays are indexed with the same i, so each must be at least as long as this
		// one.
		for (int i = 0; i < ButtonEnabledImages.Length; i++) {
			if (i == ButtonOnImageIndex) {
				ButtonEnabledImages [i].SetActive (true);
				ButtonDisabledImages [i].enabled = false;
				MenuItems [i].SetActive (true);
				// Moving the item to last sibling draws it above the other tabs.
				MenuItems [i].transform.SetAsLastSibling ();
			} else {
				MenuItems [i].SetActive (false);
				ButtonEnabledImages [i].SetActive (false);
				ButtonDisabledImages [i].enabled = true;
			}
		}
	}
}
