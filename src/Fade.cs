/*
 * Drives a full-screen UI Image as a fade curtain through CrossFadeAlpha and publishes itself as a
 * static instance in Start. ScreenLoad reveals the scene, optionally after delayAmount. The FadeIn
 * methods cover the screen and leave the image on. The FadeOut methods uncover it and disable the
 * image once the fade ends. Each fade first snaps alpha to its start value with a zero-length
 * call, then animates; the true argument ignores time scale, so fades still run while
 * Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour {
	private Image imgOfFade;
	public static Fade  _instance;
	public float		delayAmount = 1f;
	public  bool		delayFadeInStart; 

	void Start () {
		_instance = this;
		
		imgOfFade = GetComponent <Image> ();

		if (delayFadeInStart) {
			// Invoke calls by method name, so renaming ScreenLoad silently breaks the delayed
			// start.
			Invoke ("ScreenLoad", delayAmount);
		} else {
			ScreenLoad ();
		}
	}

	void Update () {
		
	}

	public void ScreenLoad () {
		imgOfFade.CrossFadeAlpha (1, 0, true);
		imgOfFade.CrossFadeAlpha (0, 2, true);

		StartCoroutine (DisableFadeImage ());
	}

	IEnumerator DisableFadeImage () {
		yield return new WaitForSeconds (2f);
		imgOfFade.enabled = false;
	}

	// Fade is used in previous, next etc.
	public void FadeIn () {
		// It has to be re-enabled here because every fade-out turns the image off when it ends.
		imgOfFade.enabled = true;
		imgOfFade.CrossFadeAlpha (0, 0, true);
		imgOfFade.CrossFadeAlpha (1, 1, true);
	}

	// Fade Fast is Used in Retry and similar restart or re-init functions.
	public void FadeInFast () {
		imgOfFade.enabled = true;
		imgOfFade.CrossFadeAlpha (0, 0, true);
		imgOfFade.CrossFadeAlpha (1, .5f, true);
	}

	public void FadeOut () {
		imgOfFade.CrossFadeAlpha (1, 0, true);
		imgOfFade.CrossFadeAlpha (0, 1, true);

		StartCoroutine (FadeOutE ());
	}

	public void FadeOutFast () {
		imgOfFade.CrossFadeAlpha (1, 0, true);
		imgOfFade.CrossFadeAlpha (0, .5f, true);

		StartCoroutine (FadeOutFastE ());
	}

	IEnumerator FadeOutFastE () {
		yield return new WaitForSeconds (.5f);
		imgOfFade.enabled = false;
	}
	
	
	IEnumerator FadeOutE () {
		yield return new WaitForSeconds (1f);
		imgOfFade.enabled = false;
	}
	public void FadeInFadeOut () {
		imgOfFade.enabled = true;
		StartCoroutine (FadeInThenFadeOutAnimE ());
	}

	IEnumerator FadeInThenFadeOutAnimE () {
		imgOfFade.CrossFadeAlpha (0, 0, true);
		imgOfFade.CrossFadeAlpha (1, 1, true);
		// This waits 0.2 s longer than the 1 s fade-in, so the screen stays fully covered briefly
		// before it fades back out.
		yield return new WaitForSeconds (1.2f);
		imgOfFade.CrossFadeAlpha (0, 1, true);
		yield return new WaitForSeconds (1f);

		imgOfFade.enabled = false;
	}
}
