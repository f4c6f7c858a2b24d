/*
 * Steps a tutorial through a fixed sequence of highlights: customer face, then customer order,
 * then category button, then table item. A private step letter admits each Enable call only from
 * the step before it, so repeated or out-of-order calls do nothing. Each accepted step shows the
 * focus circle and its parent, tweens the circle with iTween to that step's position over 0.3
 * seconds, sets its scale, and shows that step's popup if one is assigned. The remaining-amount
 * popup and DisableFocus ignore the step letter, and DisableFocus hides everything without
 * rewinding it.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{

    public GameObject categoryButton, tableItem, focusCircleParent, focusCircle;
    public Vector3 focusPositionOnCategoryButton, focusPositionOnTableItem,
        focusPositionOnCustomerFace, focusPositionOnCustomerOrder;
    public GameObject customerFacePopUp, customerOrderpopUp;
    public GameObject categoryButtonPopUp, tableItemPopUp, remainingAmountPopUp;
    public Vector3 focusScaleOnCustomerFace, focusScaleOnCategoryButton, focusScaleOnTableItem, focusScaleOnCustomerOrder;

    /// <summary>
    /// Starts at 'a' and advances one letter per accepted step, up to 'e'; at 'e' no Enable step
    /// passes its check.
    /// </summary>
    private char popUpOrder = 'a';

    void Start()
    {

    }

    void Update()
    {

    }

    public void EnableFocusOnCustomerFace()
    {
        // Runs only from the initial state; once the letter moves to 'b', later calls here are
        // ignored.
        if (popUpOrder == 'a')
        {
            popUpOrder = 'b';
            Debug.Log("Focus On Customer Face");
            focusCircleParent.SetActive(true);
            focusCircle.SetActive(true);
            // The move eases over 0.3 seconds, while the scale set below changes at once.
            iTween.MoveTo(focusCircle, iTween.Hash("position", focusPositionOnCustomerFace, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
            focusCircle.transform.localScale = focusScaleOnCustomerFace;
            if (customerFacePopUp)
            {

                customerFacePopUp.SetActive(true);
            }
        }

    }
    public void EnableFocusOnCustomerOrder()
    {
        if (popUpOrder == 'b')
        {
            popUpOrder = 'c';
            Debug.Log("Focus On Customer Order");
            focusCircleParent.SetActive(true);
            focusCircle.SetActive(true);
            iTween.MoveTo(focusCircle, iTween.Hash("position", focusPositionOnCustomerOrder, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
            focusCircle.transform.localScale = focusScaleOnCustomerOrder;
            if (customerOrderpopUp)
            {
                customerOrderpopUp.SetActive(true);
            }
        }
    }
    public void EnableCategoryButton()
    {
        if (popUpOrder == 'c')
        {
            popUpOrder = 'd';
            Debug.Log("Focus On Category Button");
            focusCircleParent.SetActive(true);
            focusCircle.SetActive(true);
            iTween.MoveTo(focusCircle, iTween.Hash("position", focusPositionOnCategoryButton, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
            focusCircle.transform.localScale = focusScaleOnCategoryButton;
            if (categoryButtonPopUp)
            {
                categoryButtonPopUp.SetActive(true);
            }
        }
    }
    public void EnableTableItem()
    {
        if (popUpOrder == 'd')
        {
            popUpOrder = 'e';
            Debug.Log("Focus On Table Item");
            focusCircleParent.SetActive(true);
            focusCircle.SetActive(true);
            iTween.MoveTo(focusCircle, iTween.Hash("position", focusPositionOnTableItem, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
            focusCircle.transform.localScale = focusScaleOnTableItem;
            if (tableItemPopUp)
            {
                // Hides the category popup left open by the previous step, but only when a table
                // popup is assigned.
                if (categoryButtonPopUp) categoryButtonPopUp.SetActive(false);
                tableItemPopUp.SetActive(true);
            }
        }
    }
    public void EnableRemaininAmountPopUp()
    {
        // Not gated by the step letter, so it can be shown at any point.
        if (remainingAmountPopUp)
        {
            remainingAmountPopUp.SetActive(true);
        }
    }
    public void DisableFocus()
    {
        Debug.Log("Focus Disabled");
        // Only the parent is switched off; the circle keeps its own active flag, and popUpOrder
        // stays where it was.
        focusCircleParent.SetActive(false);
        // Each popup is optional, as in the Enable steps.
        if (customerFacePopUp) customerFacePopUp.SetActive(false);
        if (customerOrderpopUp) customerOrderpopUp.SetActive(false);
        if (categoryButtonPopUp) categoryButtonPopUp.SetActive(false);
        if (tableItemPopUp) tableItemPopUp.SetActive(false);
        if (remainingAmountPopUp) remainingAmountPopUp.SetActive(false);
    }
}
