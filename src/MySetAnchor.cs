/*
 * Moves its object onto one of nine camera viewport anchors chosen in the inspector. Because of
 * ExecuteInEditMode the placement also runs in the editor. It is applied on enable and in Start,
 * and again whenever R is pressed during Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySetAnchor : MonoBehaviour {

    /// <summary>
    /// Nine anchor positions; each maps to one viewport coordinate pair in SetAnchorMethod.
    /// </summary>
    public enum MyAnchorPoint
    {
        Center,
        LeftBottom,
        RightBottom,
        TopLeft,
        TopRight,
        CenterBottom,
        CenterTop,
        CenterLeft,
        CenterRight
    }
    public MyAnchorPoint _MyAnchorPoint;
    private bool canUpdate = true;
    // Use this for initialization
    void OnEnable () {
        SetAnchorMethod();
    }

    void Start()
    {
        SetAnchorMethod();
        canUpdate = false;
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.R))
        {
            SetAnchorMethod();
        }

    }

    /// <summary>
    /// Viewport x and y run from 0 at the left and bottom to 1 at the right and top, and z 10
    /// places the point 10 units in front of Camera.main. For example, CenterTop gives (0.5, 1,
    /// 10), the middle of the top edge. Only the position changes; rotation and scale stay as they
    /// are.
    /// </summary>
    void SetAnchorMethod()
    {
        if (_MyAnchorPoint == MyAnchorPoint.LeftBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.RightBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterTop)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, 10));
        }
        else if(_MyAnchorPoint == MyAnchorPoint.Center)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
        }
    }
}
