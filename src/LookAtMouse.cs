using UnityEngine;

public class LookAtMouse : MonoBehaviour {

	public Camera mainCamera;

	private Vector3 _origin;
	public float speed = 5f;
	public float maxDistance = 200f;

	void Start () {
		/* Caches the object's original position, which it will use as 
         * an "origin" when the character isn't 'looking' anywhere */
		_origin = transform.position;
	}

	void Update () {
		/* Creates a ray from the mouse position */
		Vector3 mousePos = mainCamera.ScreenPointToRay(Input.mousePosition).origin;

		// Not to be mistaken with 'Vector3.direction', this is
		// how we get the 'direction' from this object toward
		// the mouse position (or 'mousePos')
		Vector3 lookDir = (mousePos - _origin);

		// Limit position to maxDistance
		lookDir = Vector3.ClampMagnitude (lookDir, maxDistance);

		// Instead of a vector of (1 or -1, 1 or -1),
		// you get a vector of (0.?? or -0.??, 0.?? or -0.??).
		// so the position is only 'led' to its destination,
		// giving the appearance of movement.
		transform.position = Vector3.Lerp (transform.position, _origin + lookDir, speed * Time.deltaTime);
	}
}
