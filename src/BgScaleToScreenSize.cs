/*
 * Stretches this sprite so it exactly fills the main orthographic camera's view. It resizes once
 * on Start and again whenever R is pressed.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class BgScaleToScreenSize : MonoBehaviour {
	
	private SpriteRenderer	sr ;
	private bool			canUpdate = true;

	void Start () {
		Resize ();
		canUpdate = false;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.R)) {
			Resize ();
		}

		if (canUpdate ) {
			Debug.Log ("Called Resize bg ");
			Resize ();
		}
	}

	private void Resize () {
		sr = this.GetComponent <SpriteRenderer> ();
		if (sr == null)
			return;

		// The scale is reset first so the same sizing starts from a known value each time it runs.
		transform.localScale = new Vector3 (1, 1, 1);

		//new transform.localScale.x == Screen Width (world)/Sprite Width (world)
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		// The view height is twice the orthographic size, and the width follows the screen aspect;
		// for example, size 5 on a 1920x1080 screen gives 10 by about 17.78 units, so a sprite 5
		// units wide gets an x scale of about 3.56.
		float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width; 

		Vector3 tempTransform = transform.localScale; 
		tempTransform.x = worldScreenWidth / width;
		transform.localScale = tempTransform;

		Vector3 tempTransform2 = transform.localScale; 
		tempTransform2.y = worldScreenHeight / height;
		transform.localScale = tempTransform2;
	}
}
