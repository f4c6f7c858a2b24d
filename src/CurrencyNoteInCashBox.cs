/*
 * Stores a cash-box note's value and its world position at Start, and lets the note destroy its
 * own object.
 */
using UnityEngine;

public class CurrencyNoteInCashBox : MonoBehaviour 
{
    public float myValue;
    public Vector3 myStartingPosition;
    public GamePlayManager gp_Manager;
    public bool isInDrawer;

    void Start()
    {
        myStartingPosition = this.gameObject.transform.position;
    }

	void Update () 
    {
	}

    void DestroyMe()
    {
        Destroy(this.gameObject);
    }
}
