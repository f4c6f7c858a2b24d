/*
 * Each frame, pulses the target's x and y scale in opposite directions by up to 20 percent, with z
 * scale zero.
 */
using UnityEngine;

public class SpriteMaskExample06Scaller : MonoBehaviour
{
	public Transform target;
	
	void Update ()
	{
		float s = 0.2f * Mathf.Sin (Time.time);
		target.localScale = new Vector3 (1.0f - s, 1.0f + s, 0.0f);
	}
}
