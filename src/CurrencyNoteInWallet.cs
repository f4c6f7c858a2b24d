/*
 * When a wallet note is released, it is reparented to the cash box and moved there over half a
 * second. It then plays a collect sound, may update the wallet and manager, and destroys itself
 * 0.4 s later.
 */
using UnityEngine;

public class CurrencyNoteInWallet : MonoBehaviour 
{
    public float myValue;
    public Vector3 myEndingPosition;
    public GameObject wallet,cashBox;
    public GamePlayManager gp_Manager;

    void Start()
    {
        myEndingPosition = this.gameObject.transform.localPosition;
        wallet = gp_Manager.wallet.gameObject;
    }

	void Update () 
    {
	}

    void OnMouseUp()
    {
        this.gameObject.transform.parent = cashBox.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash
            (
                "position", cashBox.transform.position,
                "time",0.5f,
                "easeType", iTween.EaseType.linear,
                "islocal", false
            ));
        CollectNote();
    }

    void CollectNote()
    {
        if(SoundController._soundController)
        {
            SoundController._soundController.Play_NoteCollectFromCustomer();
        }
        // This note has already been reparented to the cash box, so it no longer counts among the
        // wallet's children. Once fewer than three remain, the first child's collider is
        // re-enabled and the manager shows the cash-box hint and checks the balance.
        if(wallet.transform.childCount < 3)
        {
            wallet.transform.GetChild(0).GetComponent<Collider2D>().enabled = true;
            gp_Manager.SetHandHintOnCashBox();
            gp_Manager.CheckCustomerBalance();
        }

        Invoke("DestroyMe", .4f);
    }
    void DestroyMe()
    {
        Destroy(this.gameObject);
    }
}
