using UnityEngine;

public class SpriteMaskExample07DestroyBlood : MonoBehaviour
{
	private float startTime;
    public SpriteRenderer sr;
	
	void Start ()
	{
		startTime = Time.time;
	}
	
	void Update ()
	{
		// Only take 3 seconds to fade out alpha from 1.0 to 0.0
		float v = (Time.time - startTime) / 3.0f;
		
		// After 1.5 seconds v is 0.5, so alpha is 0.5. Disabling stops further Updates until the
		// object is destroyed.
		if (v > 1.0f)
		{
			this.enabled = false;
			GameObject.Destroy (this.gameObject);
		}
		else
		{
			sr.color = new Color (1.0f, 1.0f, 1.0f, 1.0f - v);
		}
	}
}
