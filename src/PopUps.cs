/*
 * Shows and hides a pop-up. Enabling the object brings it to the front, pauses the game through a
 * static flag if isToPauseGame is set, and scales the pop-up up from zero over 0.5 s with a sound.
 * DisablePopUpFunction resumes the game, shrinks the pop-up, then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopUps : MonoBehaviour {

	public GameObject		thisPopUp;

	public Image			transparent;
	public bool				isToScale = true;
	public bool				isToPauseGame = true;

	void OnEnable () {

		// The overlay is optional, and each check skips it when it is unassigned.
		if (transparent) {
			transparent.enabled = true;
		}

		EnablePopUpFunction ();
	}

	void Start () {
		
	}
	
	void Update () {
		
	}



	void EnablePopUpFunction () {

		if (isToPauseGame) {
			GamePlayManager.isGameActive = false;
		}
		
		// Later siblings draw on top in UI, so this puts the pop-up above its siblings.
		gameObject.transform.SetAsLastSibling ();

		StartCoroutine ("EnablePopUpFunction_E");
	}


	IEnumerator EnablePopUpFunction_E () {



			thisPopUp.SetActive (true);

			if (isToScale) {
				// Starting from zero scale makes it grow from nothing even if it was left at full
				// size.
				thisPopUp.transform.localScale = Vector3.zero;

				iTween.ScaleTo (thisPopUp, iTween.Hash ("time", .5f, "scale", Vector3.one, "easeType", iTween.EaseType.easeOutBack));

				if (SoundController._soundController) {
					SoundController._soundController.Play_PopUpEnabled ();
				}

				yield return new WaitForSeconds (.5f);
			}

			// This forces an exact unit scale after the tween, and also when scaling is turned
			// off.
			thisPopUp.transform.localScale = Vector3.one;

		if (transparent) {
			transparent.enabled = true;
		}

		// The pause is set again after the animation, in case the flag was cleared during the 0.5
		// s.
		if (isToPauseGame) {
			GamePlayManager.isGameActive = false;
		}

	}

	public void DisablePopUpFunction () {

		if (isToPauseGame) {
			// The game resumes at the start of closing, before the shrink animation runs.
			GamePlayManager.isGameActive = true;
		}

		StartCoroutine ("DisablePopUpFunction_E");
	}

	IEnumerator DisablePopUpFunction_E () {

			if (isToScale) {
				iTween.ScaleTo (thisPopUp, iTween.Hash ("time", .5f, "scale", Vector3.zero, "easeType", iTween.EaseType.easeInBack));

				if (SoundController._soundController) {
					SoundController._soundController.Play_PopUpDisabled ();
				}

				yield return new WaitForSeconds (.5f);
			}

			GamePlayManager.playButtonClicked = false;
			gameObject.SetActive (false);

		if (transparent) {
			transparent.enabled = true;
		}
	}
}
