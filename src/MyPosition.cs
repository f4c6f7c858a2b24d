/*
 * Copies this object's world and local positions into public fields every frame so they can be
 * watched in the Inspector.
 */
using UnityEngine;

public class MyPosition : MonoBehaviour {

	public Vector3 world;
	public Vector3 local;

	void Start () {
		
	}

	void Update () {
		world = transform.position;
		local = transform.localPosition;
	}
}
