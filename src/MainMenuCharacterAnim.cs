/*
 * Plays the sprite frames forward and then backward forever, showing each one for speed seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuCharacterAnim : MonoBehaviour {

	public Image	character;
	public Sprite[]	sprites;
	public float 	speed = .1f;

	bool 			isReverse = true;

	void Start () {
		StartCoroutine (CharacterAnimation ());
	}

	IEnumerator CharacterAnimation () {

		while (true) {
			// The loops start at index 1, so sprites[0] is never shown. The last frame shows twice
			// at the turn, and frame 1 shows twice when the loop wraps.
			for (int i = 1; i < sprites.Length; i++) {
				character.sprite = sprites [i];
				yield return new WaitForSeconds (speed);
			}

			for (int i = sprites.Length-1; i >= 1; i--) {
				character.sprite = sprites [i];
				yield return new WaitForSeconds (speed);
			}
		}
	}
}
