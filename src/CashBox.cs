/*
 * Slides the cash box in and out with iTween, between two local positions. EnableCashBox activates
 * the box, resets it to myStartingPosition and eases it to myStoppingPosition in half a second.
 * DisableCashBox eases it back the same way and leaves the object active.
 */
using UnityEngine;

public class CashBox : MonoBehaviour 
{
    public Vector3 myStartingPosition, myStoppingPosition;

	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void EnableCashBox()
    {
        this.gameObject.SetActive(true);
        // Resetting first means each slide-in starts from the same point, even if an earlier move
        // was cut short.
        this.gameObject.transform.localPosition = myStartingPosition;
        iTween.MoveTo(this.gameObject, iTween.Hash
            (
                "time",0.5f,
                "position", myStoppingPosition,
                "islocal",true,
                "easeType", iTween.EaseType.easeOutBack
            ));
    }

    public void DisableCashBox()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash
            (
                "time",0.5f,
                "position", myStartingPosition,
                "islocal",true,
                "easeType", iTween.EaseType.easeInBack
            ));
    }
}
