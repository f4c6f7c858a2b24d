/*
 * Slides this object to myNewPosition in local space over 0.3 s when GenerateReceipt is called;
 * the coroutine then waits 0.2 s and ends while the slide may still be running.
 */
using UnityEngine;
using System.Collections;

public class Receipt : MonoBehaviour {
	public Vector3 myNewPosition;
	public GameObject myDefaultParent;
	// Use this for initialization
	void OnEnable ()
	{
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GenerateReceipt ()
	{
		StartCoroutine ("GenerateReceipt_E");
	}

	IEnumerator GenerateReceipt_E ()
	{
		iTween.MoveTo (this.gameObject,
		               iTween.Hash 
		               ("position", myNewPosition,
		 "time" , 0.3f,
		                "islocal" , true,
		                "easetype" , iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.2f);
	}
}
