/*
 * Toggles hints on each click. It plays a sound if a SoundController exists, shows the hint-off
 * objects while hints are off, and reports the new state to the GamePlayManager.
 */
using UnityEngine;

public class HintButton : MonoBehaviour {

	public GamePlayManager		gp_Manager;
	public GameObject[]	hintOFFSprite_GO;

	/// <summary>
	/// This starts true, so the first toggle turns hints off.
	/// </summary>
	bool						isHintAvailable = true;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void ToggleHint () {

		if (SoundController._soundController) {
			SoundController._soundController.Play_HintsToggle ();
		}

		isHintAvailable = !isHintAvailable;

		Debug.Log ("-- Hint In MouseUp --" + isHintAvailable);

		for (int count = 0; count < hintOFFSprite_GO.Length; count++) {
			hintOFFSprite_GO [count].SetActive (!isHintAvailable);
		}

		gp_Manager.IsGameHintAvailable (isHintAvailable);
	}
}
