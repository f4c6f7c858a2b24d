/*
 * Each time the object is enabled, the table items pop in one by one, growing from zero to full
 * scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CategorySelectAnimation : MonoBehaviour
{
	public GameObject[] categoryItemsOnTable;

	void OnEnable()
	{
		StartCoroutine("EnableCategory_E");
	}

	public IEnumerator EnableCategory_E()
	{
		yield return new WaitForSeconds(0f);
		for(int i = 0; i < categoryItemsOnTable.Length; i++)
		{
            // Zeroing the scale first makes each item grow from nothing. Yielding null spaces the
            // items one frame apart.
            categoryItemsOnTable[i].gameObject.transform.localScale = Vector3.zero;
		    iTween.ScaleTo(categoryItemsOnTable[i].gameObject, iTween.Hash("time", 0.1f,  "scale", Vector3.one, "easeType", iTween.EaseType.easeInBack));
            yield return null;
        } 

	}
}
