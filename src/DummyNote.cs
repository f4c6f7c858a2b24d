/*
 * A change note the player clicks to hand money back. On release, if its value does not exceed the
 * customer's remaining dues, it reports the return to the manager. It then spawns a copy of `note`
 * at its own position, plays a sound and flies the copy to the wallet in half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DummyNote : MonoBehaviour 
{
    public GameObject note;
    public GamePlayManager gp_Manager;
    public float myValue;

    bool isClickable = true;

	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnMouseDown()
    {
    }

    void OnMouseUp()
    {
        if(isClickable)
        {
            if(myValue <= gp_Manager.customerScript.myOrderRemainingDueAmount)
			{
				Debug.Log(" -- Customer Ko Wapis Kr rha hn -- " + myValue);
				// isClickable and the 0.1 s EnableClick delay ignore a second release inside that
				// window, so one click cannot return the same value twice.
				isClickable = false;
                StartCoroutine("EnableClick");
				gp_Manager.ReturnDueAmount(myValue);
				GameObject myDestination = gp_Manager.wallet.gameObject;
				GameObject g_GameObject = Instantiate(note);
				g_GameObject.transform.parent = this.gameObject.transform;
				g_GameObject.transform.localPosition = Vector3.zero;
                if(SoundController._soundController)
                {
                    SoundController._soundController.Play_NoteDeliverToCustomer();
                }
				iTween.MoveTo(g_GameObject, iTween.Hash
					(
						"position", myDestination.transform.position,
						"time",0.5f,
						"easeType", iTween.EaseType.linear,
						"oncomplete", "DestroyMe"
					));
            }
        }
    }

    IEnumerator EnableClick()
    {
        yield return new WaitForSeconds(0.1f);
        isClickable = true;
    }

    void DestroyMe()
    {
        Destroy(note);
    }
}
