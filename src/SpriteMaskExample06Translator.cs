/*
 * Swings the target around its starting local position by up to max minus min either way,
 * following a sine of elapsed time.
 */
using UnityEngine;

public class SpriteMaskExample06Translator : MonoBehaviour
{
	public Transform target;
	public Vector2 min;
	public Vector2 max;
	
	private Vector2 basePosition;
	private Vector2 deltaPosition;
	
	void Start ()
	{
		basePosition = target.localPosition;
		deltaPosition = max - min;
	}
	
	void Update ()
	{
		float s = Mathf.Sin (Time.time);
		Vector2 delta = deltaPosition;
		delta.Scale (new Vector2 (s, s));
		// The Vector2 sum converts with z set to zero.
		target.localPosition = basePosition + delta;
	}
}
