/*
 * Loops a three-dot loading animation. The dots appear one at a time every 0.2 s, then all hide
 * together, and the cycle repeats every 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class LoadingDotAnim : MonoBehaviour {

	public GameObject GO1;
	public GameObject GO2;
	public GameObject GO3;

	void Start () {
		StartCoroutine (LoadingE ());
	}

	void Update () {

	}

	IEnumerator LoadingE () {
		while (true) {
			GO1.SetActive (true);
			yield return new WaitForSeconds (.2f);
			GO2.SetActive (true);
			yield return new WaitForSeconds (.2f);
			GO3.SetActive (true);
			yield return new WaitForSeconds (.2f);
			GO1.SetActive (false);
			GO2.SetActive (false);
			GO3.SetActive (false);
			yield return new WaitForSeconds (.2f);
		}
	}
}
