/*
 * Flashes an eye-blink image on for 0.1 s and off for 0.1 s, then pauses 1 or 2 seconds, looping
 * forever.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EyeBlinkCanvas : MonoBehaviour {

	private Image imgOfEyeBlink;
	private int ran;
	/// <summary>
	/// OnEnable runs before Start on the first activation, before the Image is cached, so this flag
	/// leaves that first start to Start; later re-enables restart the loop here.
	/// </summary>
	bool isFirstTimeRunningScript = true;

	void OnEnable () {
		if (!isFirstTimeRunningScript) {
			StartCoroutine (EyeBlinkAnimE ());
		}
	}

	void Start () {
		imgOfEyeBlink = GetComponent < Image > ();
		StartCoroutine (EyeBlinkAnimE ());
		isFirstTimeRunningScript = false;
	}

	void Update () {
		
	}

	IEnumerator EyeBlinkAnimE () {
		while (true) {
			// Integer Random.Range excludes its upper bound, so the pause is 1 or 2 seconds.
			ran = Random.Range (1, 3);

			imgOfEyeBlink.enabled = true;
			yield return new WaitForSeconds (.1f);
			imgOfEyeBlink.enabled = false;
			yield return new WaitForSeconds (.1f);
			
			yield return new WaitForSeconds (ran);
		}
	}
}
