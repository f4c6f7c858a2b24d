/*
 * Opens and closes the selection screen's popups, closing each by SendMessage to a
 * DisablePopUpFunction on the popup object. Only the store pair touches
 * GamePlayManager.isGameActive, clearing it on open and setting it on close, so the other popups
 * leave that shared pause flag as it was.
 */
using UnityEngine;

public class SelectionPopUpsManager : MonoBehaviour {


    public GameObject storePopUp;
    public GameObject specialOfferPopUp;
    public GameObject NFCMachinepopUp;
    public GameObject creditCardMachinePopUp;

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void EnableStorePopUp()
    {
        GamePlayManager.isGameActive = false;
        storePopUp.SetActive(true);
    }

    public void StoreCrossButton()
    {
        GamePlayManager.isGameActive = true;
        storePopUp.SendMessage("DisablePopUpFunction");
    }

    public void SpecialCrossButton()
    {
        specialOfferPopUp.SendMessage("DisablePopUpFunction");
    }

    public void NFCCrossButton()
    {
        NFCMachinepopUp.SendMessage("DisablePopUpFunction");
    }

    public void CreditCrossButton()
    {
        creditCardMachinePopUp.SendMessage("DisablePopUpFunction");
    }


}
