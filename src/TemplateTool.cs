/*
 * Makes an object a draggable tool in a chain. Once CanMove is received, pressing on it swaps to
 * the moveable visual and collider, dragging follows the pointer, and releasing tweens it with
 * iTween back to where it stood at Start. MoveBackE returns it, locks its collider and sends
 * CanMove to nextTool, so the tools unlock one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TemplateTool : MonoBehaviour {


    /// <summary>
    /// Local position captured in Start; every return tween aims here.
    /// </summary>
    Vector3 stationaryPos;
    public bool canMove;
    public TweenScale _tweenScale;
    public bool mouseDown;

    public GameObject stationaryGO;
    public GameObject moveableGO;
    public BoxCollider2D _boxCollider2D;
    public Vector2 moveableColliderOffset;
    public Vector2 moveableColliderSize;
    /// <summary>
    /// Original collider shape, saved in Start and restored on release.
    /// </summary>
    Vector2 stationaryColliderOffset;
    Vector2 stationaryColliderSize;

    public bool isLastTool;
    public GameObject nextTool;

    // Use this for initialization
    void Start()
    {
        stationaryPos = transform.localPosition;
        _tweenScale = GetComponent<TweenScale>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationaryColliderOffset = _boxCollider2D.offset;
        stationaryColliderSize = _boxCollider2D.size;
    }

    /// <summary>
    /// Reached through SendMessage from the previous tool in the chain; enables dragging and the
    /// scale tween.
    /// </summary>
    void CanMove ()
    {
        canMove = true;
        _tweenScale.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if(canMove)
        {
            mouseDown = true;
            stationaryGO.SetActive(false);
            moveableGO.SetActive(true);
            _tweenScale.enabled = false;
            // The scale tween is stopped wherever it was, so scale is reset to 1 for the drag.
            _tweenScale.gameObject.transform.localScale = Vector3.one;
            _boxCollider2D.offset = moveableColliderOffset;
            _boxCollider2D.size = moveableColliderSize;
            
        }
    }

    void OnMouseUp()
    {
        if(canMove)
        {

            mouseDown = false;
            // Moves back over 1 s, linearly in local space, while the stationary visual and
            // collider are restored at once.
            iTween.MoveTo(gameObject, iTween.Hash("position", stationaryPos, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            stationaryGO.SetActive(true);
            moveableGO.SetActive(false);
            _tweenScale.enabled = true;
            _boxCollider2D.offset = stationaryColliderOffset;
            _boxCollider2D.size = stationaryColliderSize;
            
        }
    }
    void OnMouseOver()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {

    }

    void OnTriggerExit2D(Collider2D other)
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {

    }

    void OnMouseDrag()
    {
        if (mouseDown && canMove)
        {
            // z 10 puts the point 10 units in front of Camera.main, so the tool tracks the pointer
            // on that plane.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    /// <summary>
    /// The short wait lets the current input event finish. The collider is disabled so this tool
    /// can't be picked again, then control passes to nextTool, unless this is the last tool.
    /// </summary>
    IEnumerator MoveBackE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationaryPos, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        stationaryGO.SetActive(true);
        moveableGO.SetActive(false);
        _boxCollider2D.enabled = false;
        if (!isLastTool)
            nextTool.SendMessage("CanMove");

    }
}
