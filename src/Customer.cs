/*
 * Runs one customer's visit. BringCustomerInFunction walks the customer in until x reaches
 * stoppingPosition, then shows the order popup and patience bar and starts the countdown (or, in
 * the tutorial, focuses the face). SetOrderTotalAmount turns the bill into a paid amount and
 * brings out a wallet, card or mobile. TakeRemainingDues counts change back until the dues are
 * about zero, then OrderPaymentDone calls the manager's SendCustomer. LeaveFunction reports the
 * bar's remaining width for coins, walks the customer out to x 20, asks the manager for a new
 * customer and destroys this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Customer : MonoBehaviour 
{
    public GameObject productsOrderPopUp;
    public GameObject patienceBarMain,patienceBarToReduce;
    public GameObject myWallet,myCreditCard,myMobile;

    public bool bringCreditCard,bringMobile,bringWallet;

    public GameObject myBasket;

    /// <summary>
    /// Elapsed seconds of the patience countdown, rising from 0 toward customerPatience.
    /// UpdateCurrentPatience and the UpArrow key lower it, which widens the bar again.
    /// </summary>
    private float currentPatience;
    public float customerPatience = 30f;
    public float speedToMoveCustomer = 3f;
	public int maxOrderCount =  3;
    public float myOrderTotalBillAmount;
    public float myOrderRemainingDueAmount;
    public float myOrderBillPayment;
    public int myorderCount;
    
    public Vector3 startingPosition,stoppingPosition;

    public bool isBuying, isLeaving, isnotBuying, isServed, isDoneBuying,isOnPositionToBuy;
    public bool isAngry, isHappy, isNormal;

	public OrderPopUp my_orderPopUp;
	public GamePlayManager gp_Manager;
    public ExpressionsManager expressionsManager;
    public TutorialManager t_Manager;
    float timeVarianceForSinMovementOfCustomer;
    private void Awake() 
    {
        if(productsOrderPopUp)
        {
            productsOrderPopUp.SetActive(false);
        }

        if(patienceBarMain)
        {
            patienceBarMain.SetActive(false);
        }
        
        if(patienceBarToReduce)
        {
            patienceBarToReduce.SetActive(false);
        }

        isBuying = isLeaving = isServed = false;
        // Starting with isDoneBuying true lets the first BringCustomerInFunction call through. It
        // only becomes true again when Leave_E finishes, so a second walk-in cannot start
        // mid-visit.
        isnotBuying = isDoneBuying = true;
        transform.localPosition = startingPosition;
    }

	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            if(currentPatience >= 10)
            {
                currentPatience -= 10;
            }
            else
                currentPatience = 0;
        }    
	}

    public void BringCustomerInFunction()
    {
        if(isDoneBuying)
        {
            isDoneBuying = false;
            ResetCustomer();
            StartCoroutine("BringCustomerIn_E");
        }
    }

    IEnumerator BringCustomerIn_E()
    {
        yield return new WaitForSeconds(0.1f);
        timeVarianceForSinMovementOfCustomer = Random.value;
        transform.localPosition = startingPosition;
        // Each frame moves the customer right by speedToMoveCustomer units per second. Once x
        // reaches stoppingPosition.x, SetBoolsToBuy sets isOnPositionToBuy and the loop ends after
        // one more yield. With speed 3 and a 6 unit gap, the walk takes about 2 s.
        while(!isOnPositionToBuy)
        {
            if(transform.localPosition.x >= stoppingPosition.x)
            {
                if(productsOrderPopUp)
                {
                    AnimateOrderPopUpToOne();
                }

                if(patienceBarMain)
                {
                    patienceBarMain.SetActive(true);
                }
                
                if(patienceBarToReduce)
                {
                    patienceBarToReduce.SetActive(true);
                }

                SetBoolsToBuy();
            }
            else
            {
                transform.localPosition =  new Vector3 (transform.localPosition.x + Time.deltaTime * speedToMoveCustomer ,startingPosition.y - 0.25f, transform.localPosition.z);
            }
            yield return 0;
        }
        // Snaps exactly onto the stop point, since the last step can overshoot it. This also
        // restores the height, which was held 0.25 lower while walking.
        transform.localPosition =  stoppingPosition;
        if(!gp_Manager.isTutorial)
        {
            StartPatienceBarFunction();
        }
        else
        {
            t_Manager.EnableFocusOnCustomerFace();
        }
    }
    public void StartPatienceBarFunction()
    {
        StartCoroutine("StartPatienceBar_E");
    }
    
    /// <summary>
    /// Shrinks the bar's x scale from its starting width by elapsed/total. ResetPatience leaves the
    /// bar at 1, so with 30 s of patience it drops below 0.4 (normal face) after 18 s and below 0.2
    /// (angry) after 24 s. When the loop ends, the manager is told patience ran out.
    /// </summary>
    IEnumerator StartPatienceBar_E()
    {
        Debug.Log("-- Starting Patience Bar --" + this.customerPatience);
        currentPatience = 0;
        float totalPatience = customerPatience;
        Vector3 barsize = patienceBarToReduce.transform.localScale;
        while(currentPatience < totalPatience)
        {
            if(patienceBarToReduce.transform.localScale.x > 0)
            {
                patienceBarToReduce.transform.localScale = new Vector3((barsize.x - (currentPatience/totalPatience)), barsize.y, barsize.z);
            }

            // Each face has its own band, so it is set only once per change, because of the !
            // flag checks: below 0.2 angry, from 0.2 to 0.4 normal, above 0.4 happy.
            if(patienceBarToReduce.transform.localScale.x < 0.2f && !isAngry)
            {
                isAngry = true;
                isHappy = false;
                isNormal = false;
                expressionsManager.SetAngryExpressions();
                
            }
            else if(patienceBarToReduce.transform.localScale.x < 0.4f && patienceBarToReduce.transform.localScale.x >= 0.2f && !isNormal)
            {
                isNormal = true;
                isHappy = false;
                isAngry = false;
                expressionsManager.SetNormalExpressions();
            }
            else if(patienceBarToReduce.transform.localScale.x > 0.4f && !isHappy)
            {
                isHappy = true;
                isAngry = false;
                isNormal = false;
                expressionsManager.SetHappyExpressions();
            }

            // Time only accrues while GamePlayManager.isGameActive is true, so the bar and faces
            // freeze while it is false.
            if(GamePlayManager.isGameActive)
            {
                currentPatience += Time.deltaTime;
            }
            yield return null;
        }
        Debug.Log("-- Patience Bar Completed --");
        if(SoundController._soundController)
        {
            SoundController._soundController.Play_CustomerPatienceComplete();
        }
        gp_Manager.CustomerPatienceCompleted();
    }

    /// <summary>
    /// isServing is cleared and coins are computed before the countdown stops. StopCoroutine by
    /// name works because StartPatienceBarFunction started the coroutine with the same string.
    /// </summary>
    public void LeaveFunction()
    {
        GamePlayManager.isServing = false;
        DeactivateMyWallet();
        DeactivateMyCard();
        DeactivateMyMobile();
        // Coins are based on the bar's x scale, the patience left.
        gp_Manager.UpdateCoinsForTheCustomer(patienceBarToReduce.transform.localScale.x);
        StopCoroutine("StartPatienceBar_E");
        StartCoroutine("Leave_E");
    }

    IEnumerator Leave_E()
    {
        yield return new WaitForSeconds(0.1f);
        // isLeaving makes any repeat LeaveFunction call in the same visit exit here after its 0.1
        // s wait, so the walk-out and InstantiateCustomer run only once.
        if(isLeaving)
        {
            yield break;
        }
        isLeaving = true;
        if(productsOrderPopUp)
        {
            AnimateOrderPopUpToZero();
        }
        while(transform.localPosition.x < 20)
        {
            transform.localPosition =  new Vector3 (transform.localPosition.x + Time.deltaTime * speedToMoveCustomer ,startingPosition.y - 0.25f, transform.localPosition.z);
            yield return 0;
        }
        isDoneBuying = true;
        gp_Manager.InstantiateCustomer();
        StopCoroutine("Leave_E");
        Destroy(this.gameObject);
    }

    void AnimateOrderPopUpToZero()
    {
        iTween.ScaleTo(productsOrderPopUp, iTween.Hash
            (
                "time",0.2f,
                "scale", Vector3.zero,
                "easeType", iTween.EaseType.easeInBack
            ));
    }

    /// <summary>
    /// AnimateOrderPopUpToZero only shrinks the popup and leaves it active at scale zero, so this
    /// method activates it and grows it from zero.
    /// </summary>
    void AnimateOrderPopUpToOne()
    {
        productsOrderPopUp.SetActive(true);
        productsOrderPopUp.transform.localScale = Vector3.zero;
        iTween.ScaleTo(productsOrderPopUp, iTween.Hash
            (
                "time",0.3f,
                "scale", Vector3.one,
                "easeType", iTween.EaseType.easeOutBack
            ));
    }

    void SetBoolsToBuy()
    {
        isBuying = true;
        isnotBuying = false;
        isLeaving = false;
        isOnPositionToBuy = true;
    }

    void SetBoolToNotBuy()
    {
        isBuying = false;
        isnotBuying = true;
        isLeaving = false;
        isOnPositionToBuy = false;
    }

    /// <summary>
    /// SetBoolToNotBuy clears isOnPositionToBuy, which the walk-in loop needs to be false in order
    /// to run.
    /// </summary>
    void ResetCustomer()
    {
        expressionsManager.SetNormalExpressions();
        this.transform.localPosition = startingPosition;
        ResetPatience();
        SetBoolToNotBuy();
        isLeaving = false;
    }

    public void ResetPatience()
    {
        patienceBarToReduce.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Gives back `time` seconds of patience, clamped at 0. For example, 8 s elapsed with time 10
    /// gives 0, which shows a full bar on the next frame.
    /// </summary>
    public void UpdateCurrentPatience(float time)
    {
        Debug.Log("Current Patience -- " + currentPatience + "-- time -- " + time  );
        if(currentPatience >= time)
        {
            currentPatience -= time;
        }
        else 
        {
            currentPatience = 0;
        }
    }

	void OrderItems()
	{
		// Integer Random.Range excludes the upper bound, so with maxOrderCount 3 the count is 1 or
		// 2.
		myorderCount = Random.Range(1,maxOrderCount);
        my_orderPopUp.itemsCount = myorderCount;
	}

    void ReArrangeOrderItems()
    {
		my_orderPopUp.ArrangeOrderItems();
    }

    public float PayOrderBillAmount()
    {
        // Any multiple of 50 or 100 is also a multiple of 10, so a total divisible by 10 is paid
        // exactly. Otherwise k is 5 or 10 at random and the total is rounded up past it: 37
        // becomes 40 with either k, 42 becomes 45 with k 5 or 50 with k 10, and 35 still becomes
        // 40. The difference is the change owed.
        if(myOrderTotalBillAmount % 10 == 0 || myOrderTotalBillAmount % 50 == 0 || myOrderTotalBillAmount % 100 == 0)
        {
            myOrderBillPayment = myOrderTotalBillAmount;
        }
        else
        {
            int k = Random.value > 0.5 ? 5 : 10;
            myOrderBillPayment = myOrderTotalBillAmount + (k - (myOrderTotalBillAmount % k));
        }
        myOrderRemainingDueAmount = myOrderBillPayment - myOrderTotalBillAmount;
        Debug.Log("- myTotalBill - " + myOrderTotalBillAmount + "- myPayment - " + myOrderBillPayment + " - myDues - " + myOrderRemainingDueAmount);
        float rand = Random.value;
        // Only one payment item comes out, checked in the order wallet, card, mobile.
        if(bringWallet)
        {
            ActivateMyWallet();
        }
        else if(bringCreditCard)
        {
            ActivateMyCreditCard();
        }
        else if(bringMobile)
        {
            ActivateMyMobile();
        }
        
        return myOrderBillPayment;
    }

    public void SetOrderTotalAmount(float amount)
    {
        myOrderTotalBillAmount = amount;
        PayOrderBillAmount();
    }

    public bool TakeRemainingDues(float amount)
    {
        bool dueTaking = false;
        // A returned amount is accepted only if it keeps the dues at or above zero and patience
        // has not run out; the calculator shows the dues either way. Dues at or under 0.05
        // complete the order, so a float leftover such as 0.02 counts as paid.
        if(myOrderRemainingDueAmount - amount >= 0 &&currentPatience <customerPatience)
        {
           myOrderRemainingDueAmount -= amount ;
           dueTaking = true;
        }
        
        gp_Manager.SetBalanceOnCalculator(myOrderRemainingDueAmount);
        if(myOrderRemainingDueAmount <= 0.05)
        {
            Debug.Log(" -- My Remain Dues -- " + myOrderRemainingDueAmount );
            OrderPaymentDone();
        }
        return dueTaking;
    }

    public void OrderPaymentDone()
    {
        StartCoroutine("OrderPaymentDone_E");
    }

    IEnumerator OrderPaymentDone_E()
    {
        // Hides the cash box and waits 0.3 s before marking the customer served and sending it
        // off.
        gp_Manager.DisableCashBox();
        yield return new WaitForSeconds(0.3f);
        GamePlayManager.isCustomerServedSuccesfully = true;
        gp_Manager.SendCustomer();
    }

    public void ActivateMyWallet()
    {
        // Only the wallet path sets the payment on the calculator, enables the cash box and fills
        // the wallet. SendMessage calls GenerateCombinationSingle on the wallet's components with
        // the payment amount.
        gp_Manager.SetTotalOnCalcultor(myOrderTotalBillAmount);
        gp_Manager.SetPaymentOnCalculator(myOrderBillPayment);
        gp_Manager.EnableCashBox();
        myWallet.SetActive(true);
        myWallet.transform.localScale = Vector3.zero;
        iTween.ScaleTo(myWallet, iTween.Hash
            (
                "time",0.5f,
                "scale", Vector3.one,
                "easeType", iTween.EaseType.easeOutBack
            ));
        myWallet.SendMessage("GenerateCombinationSingle",myOrderBillPayment);
        gp_Manager.SetHandHintOnWallet();
    }

    public void ActivateMyCreditCard()
    {
        gp_Manager.SetTotalOnCalcultor(myOrderTotalBillAmount);
        myCreditCard.SetActive(true);
        myCreditCard.transform.localScale = Vector3.zero;
        iTween.ScaleTo(myCreditCard, iTween.Hash
            (
                "time",0.5f,
                "scale", Vector3.one,
                "easeType", iTween.EaseType.easeOutBack
            ));
        gp_Manager.SetHandHintOnCreditCard();
    }

    public void ActivateMyMobile()
    {
        gp_Manager.SetTotalOnCalcultor(myOrderTotalBillAmount);
        myMobile.SetActive(true);
        myMobile.transform.localScale = Vector3.zero;
        iTween.ScaleTo(myMobile, iTween.Hash
            (
                "time",0.5f,
                "scale", Vector3.one,
                "easeType", iTween.EaseType.easeOutBack
            ));
        gp_Manager.SetHandHintOnMobile();
    }

    public void DeactivateMyWallet()
    {
        StartCoroutine("DeactivateMyWallet_E");
    }

    public IEnumerator DeactivateMyWallet_E()
    {
        // Shrinks the wallet over 0.5 s and then deactivates it; nothing happens if it is already
        // inactive. The card and mobile are destroyed outright instead.
        if(myWallet.activeSelf)
        {
            iTween.ScaleTo(myWallet, iTween.Hash
                (
                    "time",0.5f,
                    "scale", Vector3.zero,
                    "easeType", iTween.EaseType.easeInBack
                ));
            yield return new WaitForSeconds(0.5f);
            myWallet.SetActive(false);
        }
    }
    public void DeactivateMyCard()
    {
        Destroy(myCreditCard.gameObject);
    }

    public  void DeactivateMyMobile()
    {
        Destroy(myMobile.gameObject);
    }
}
