/*
 * Switches the shown category by hiding the highlighted button and item group of the previous ID
 * and showing those of the new one. CategoryItems is a serializable holder for a list of table
 * items.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CategoryButtonManager : MonoBehaviour {

	public GameObject[] categoryButtonsEnabled;
	public GameObject[] categoryButtonsNormal;
	public GameObject[] categoryItemsParent;

	public int previousCategoryID;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void EnableCategory(int _categoryID)
	{
        if (SoundController._soundController)
        {
            SoundController._soundController.Play_CategoryItemsChange();
        }
        // Both IDs index categoryButtonsEnabled and categoryItemsParent, so they must be valid in
        // both arrays. Choosing the current category again hides and then re-shows the same
        // objects.
        categoryButtonsEnabled[previousCategoryID].SetActive(false);
		categoryButtonsEnabled[_categoryID].SetActive(true);

		categoryItemsParent [previousCategoryID].SetActive (false);
		categoryItemsParent [_categoryID].SetActive (true);

		previousCategoryID = _categoryID;
	}
}

[Serializable]
public class CategoryItems
{
	public List<TableItem> tableItemScript; 
}
