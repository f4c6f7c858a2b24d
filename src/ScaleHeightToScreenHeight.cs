using UnityEngine;

[ExecuteInEditMode]
public class ScaleHeightToScreenHeight : MonoBehaviour {

    private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        Resize();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.R))
        {
            Resize();
        }
	}

    /// <summary>
    /// The scale is reset first so the sprite bounds and the result never compound from a previous
    /// resize.
    /// </summary>
    void Resize ()
    {
        //find spriterenderer
        sr = GetComponent<SpriteRenderer>();
        if (sr == null) return; //error

        transform.localScale = new Vector3(1, 1, 1); //reset

        // Get Image Prop
        float height = sr.sprite.bounds.size.y;

        // Get device Prop
        float DeviceHeight = Camera.main.orthographicSize * 2; //always same for a device

        // Update this objects proportion.
        Vector3 ts = transform.localScale;
        // The visible world height is twice the orthographic size. For example, size 5 with a
        // 2-unit tall sprite gives a scale of 5.
        ts.y = DeviceHeight / height;
        transform.localScale = ts;
        // The same factor is used on x so the sprite keeps its aspect ratio.
        transform.localScale = new Vector3 (ts.y , ts.y , 0);
	}
}
