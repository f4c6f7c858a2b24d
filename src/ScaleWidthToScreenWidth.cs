using UnityEngine;

[ExecuteInEditMode]
public class ScaleWidthToScreenWidth : MonoBehaviour {

    private SpriteRenderer sr;
    private bool canUpdate = true;
	// Use this for initialization
    void OnEnable () {
        Resize();
    }
	void Start () {
        Resize();
        canUpdate = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Resize();
        }

        // This is true only before Start, so it resizes every frame in edit mode.
        if(canUpdate)
        {
            Debug.Log("Called Resize width");
            Resize();
        }
    }

    void Resize ()
    {
        //find spriterenderer
        sr = GetComponent<SpriteRenderer>();
        if (sr == null) return; //error

        transform.localScale = new Vector3(1, 1, 1); //reset

        // Get Image Prop
        float width = sr.sprite.bounds.size.x;

        // Get device Prop
        float DeviceHeight = Camera.main.orthographicSize * 2; //always same for a device
        // Visible width is height times the aspect ratio. For example, size 5 at 1080x1920 gives
        // 10 × 0.5625 = 5.625.
        float DeviceWidth = (DeviceHeight / Screen.height) * Screen.width;

        // Update this objects proportion.
        Vector3 ts = transform.localScale;
        ts.x = DeviceWidth / width;
        // Uniform scale keeps the aspect ratio, so the height may overflow or fall short.
        transform.localScale = new Vector3(ts.x,ts.x,1);
    }
}
