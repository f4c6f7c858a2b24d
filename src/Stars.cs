/*
 * Each time the object is enabled, it scales from zero to 1.2 times its size over 0.5 s with a
 * bouncing ease.
 */
using UnityEngine;

public class Stars : MonoBehaviour {
	
	void OnEnable () {
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo (gameObject, iTween.Hash ("time", .5f, "scale", Vector3.one*1.2f, "easeType", iTween.EaseType.easeOutBounce));
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
