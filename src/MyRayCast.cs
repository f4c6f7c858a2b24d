/*
 * Each frame the left mouse button is held, casts a 2D ray from the mouse's world point and logs
 * the name of any collider it hits.
 */
using UnityEngine;

public class MyRayCast : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButton(0))
        {
            Raycasting();
        }
	}

    void Raycasting()
    {
        // The direction is transform.position taken as a vector, and the ray length is 20 units.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position, 20);
        if(hit.collider != null)
        {
            Debug.DrawLine(transform.position,Camera.main.ScreenToWorldPoint(Input.mousePosition));
            Debug.Log(hit.collider.gameObject.name);
        }

    }
}
