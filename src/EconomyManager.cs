/*
 * Keeps the player's coins, XP and lives, and exposes itself through a static field set in Awake.
 * Each property setter writes the new value into its Text. Most Add and Sub methods step the value
 * one unit at a time in a coroutine so the counter ticks visibly; SubCoins changes coins at once.
 * The button handlers only log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EconomyManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from Start on; if several instances exist, the
    /// last one to wake is kept.
    /// </summary>
    public static EconomyManager _economyManager;
    public Text coinsText;
    [SerializeField] private int _coins;
    public int Coins
    {
        get { return _coins; }
        // Every write, including each one-unit step of the coroutines, refreshes the text, so the
        // matching Text must be assigned before the value is set.
        set 
        {
            _coins = value;
            coinsText.text = _coins.ToString();
        }
    }

    public Text xpText;
    [SerializeField] private int _xp;
    public int Xp
    {
        get {return _xp;}
        set 
        {
            _xp = value;
            xpText.text = _xp.ToString();
        }
    }

    public Text livesText;
    [SerializeField] private int _lives;
    public int Lives
    {
        get {return _lives;}
        set 
        {
            _lives = value;
            livesText.text = _lives.ToString();
        }
    }

    void Awake()
    {
        _economyManager = this;
    }

	void Start () 
    {
		
	}

    public void CoinsButtonClick()
    {
        Debug.Log("CoinsButtonClick.");
    }    
    public void LivesButtonClick()
    {
        Debug.Log("LivesButtonClick.");
    }    
    public void XpButtonClick()
    {
        Debug.Log("XpButtonClick.");
    }   
    public void SettingButtonClick()
    {
        Debug.Log("SettingButtonClick.");
    }     
    public void TaskButtonClick()
    {
        Debug.Log("TaskButtonClick.");
    }

    public void AddCoins(int coins)
    {
        StartCoroutine("AddCoinsE", coins);
    }
    
    /// <summary>
    /// Adds one coin per 0.005 s wait, and each wait ends on a frame. For example, 200 coins take
    /// at least 1 s and longer at low frame rates. A zero or negative count adds nothing.
    /// </summary>
    IEnumerator AddCoinsE(int coins)
    {
        Debug.Log("CoinsAdded");
        int c = 0;
        while(c < coins)
        {
            yield return new WaitForSeconds(.005f);
            Coins++;
            c++;
        }
    }
    public void SubCoins(int coins)
    {
        // Subtracts in one step with no clamp, so coins can go below zero.
        Coins -= coins;
        coinsText.text = Coins.ToString();
    }
    IEnumerator SubCoinsE(int coins)
    {
        int c = 0;
        while(c < coins)
        {
            yield return new WaitForSeconds(.01f);
            Coins--;
            c++;
        }
    }

    public void AddLives(int lives)
    {
        StartCoroutine("AddLivesE", lives);
    }
    
    /// <summary>
    /// Lives and XP move one unit per 0.1 s. Calls can overlap, and each one keeps counting until
    /// its own amount is reached.
    /// </summary>
    IEnumerator AddLivesE(int amount)
    {
        Debug.Log("LivesAdded");
        int c = 0;
        while(c < amount)
        {
            yield return new WaitForSeconds(.1f);
            Lives++;
            c++;
        }
    }
    public void SubLives(int lives)
    {
        StartCoroutine("SubLivesE", lives);
    }
    IEnumerator SubLivesE(int amount)
    {
        int c = 0;
        while(c < amount)
        {
            yield return new WaitForSeconds(.1f);
            Lives--;
            c++;
        }
    }

    public void AddXp(int xp)
    {
        StartCoroutine("AddXpE", xp);
    }
    
    IEnumerator AddXpE(int amount)
    {
        Debug.Log("XpAdded");
        int c = 0;
        while(c < amount)
        {
            yield return new WaitForSeconds(.1f);
            Xp++;
            c++;
        }
    }
    public void SubXp(int xp)
    {
        StartCoroutine("SubXpE", xp);
    }
    IEnumerator SubXpE(int amount)
    {
        int c = 0;
        while(c < amount)
        {
            yield return new WaitForSeconds(.1f);
            Xp--;
            c++;
        }
    }
}
