/*
 * Fills an Image from empty to full in 100 steps of 0.01 spread over timeInSeconds, restarting
 * each time the object is enabled. It also records how long the run took.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GenericFillAmountTimer : MonoBehaviour {

	public int		timeInSeconds;
	public float 	fillAmount;
	private float 	waitTime;

	private float 	startTime;
	private float 	endTime;
	private float	totalTimeConsumed;

	public Image	imgToFill;

	void Start () {
		
	}

	void OnEnable () {
		// For a timeInSeconds of 5, each of the 100 steps waits 5 / 100 = 0.05 s.
		waitTime =  timeInSeconds*1f / 100f;

		StartCoroutine (FillTimerE ());
	}


	IEnumerator FillTimerE () {
		startTime = Time.fixedTime;
		// Each run starts from empty.
		fillAmount = 0;

		for (int count = 0; count < 100; count++) {

			fillAmount = fillAmount + .01f;
			imgToFill.fillAmount = fillAmount;
			yield return new WaitForSeconds (waitTime);
		}

		endTime = Time.fixedTime;
		// This is measured with Time.fixedTime, so it can differ from timeInSeconds by frame
		// timing.
		totalTimeConsumed = endTime - startTime;
	}


	void Update () {
		
	}
}
