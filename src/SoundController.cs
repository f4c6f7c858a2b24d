/*
 * Plays the game's sounds through one long-lived instance reached by a static field, with one
 * Inspector-assigned AudioSource per sound and a Play_ and Stop_ method for each. Awake registers
 * the first instance, turns both sound flags on in MyPrefs and keeps the object across scene
 * loads. Music checks the background flag and every effect checks the effects flag at call time,
 * so the settings buttons take effect without notifying this class. LevelPopUpsManager tests
 * _soundController for null before each call, so its sounds are skipped when no instance is
 * registered.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{


    /// <summary>
    /// Assigned by the first instance's Awake; a later instance leaves it unchanged, so calls keep
    /// reaching the first.
    /// </summary>
    public static SoundController _soundController;
    /// <summary>
    /// Returns the registered instance, searching active loaded objects with FindObjectOfType only
    /// while the field is null; Unity's overloaded null test also counts a destroyed instance as
    /// null, so a new search runs then.
    /// </summary>
    public static SoundController soundController
    {
        get
        {
            if (_soundController == null)
            {
                _soundController = FindObjectOfType<SoundController>();
            }
            return _soundController;
        }
        // The setter discards its value, so assigning soundController changes nothing; only Awake
        // or the getter set the field.
        set { }
    }


    /// <summary>
    /// Each source must be assigned in the Inspector; its Play_ and Stop_ methods use it without a
    /// null check.
    /// </summary>
    public AudioSource audio_BG;
    public AudioSource audio_CalculatorButton;
    public AudioSource audio_CreditCardMachineButton;
    public AudioSource audio_SettingsButton;
    /// <summary>
    /// LevelPopUpsManager calls Play_CoinsCollect on every step of its coin count-up, and Play
    /// restarts a source that is already playing, so the clip keeps restarting until
    /// Stop_CoinsCollect ends it.
    /// </summary>
    public AudioSource audio_CoinsCollect;
    public AudioSource audio_ItemOnMachine;
    public AudioSource audio_ItemInBasket;
    public AudioSource audio_CustomerServed;
    public AudioSource audio_CustomerPatienceComplete;
    public AudioSource audio_PowerUpsUpgrade;
    public AudioSource audio_CustomerPatienceIncreased;
    public AudioSource audio_CustomerAutoServed;
    public AudioSource audio_HintsToggle;
    public AudioSource audio_MachineUpgrade;
    public AudioSource audio_GamePaused;
    public AudioSource audio_GameResumed;
    public AudioSource audio_PopUpEnabled;
    public AudioSource audio_PopUpDisabled;
    public AudioSource audio_StorePurchase;
    public AudioSource audio_NoteCollectFromCustomer;
    public AudioSource audio_NoteDeliverToCustomer;
    public AudioSource audio_CreditCardCollectFromCustomer;
    public AudioSource audio_CreditCardDeliverToCustomer;
    public AudioSource audio_CreditCardSwipe;
    public AudioSource audio_SlipGenerating;
    public AudioSource audio_NFCMachine;
    public AudioSource audio_MobileCollectFromCustomer;
    public AudioSource audio_MobileDeliverToCustomer;
    public AudioSource audio_CategoryItemsChange;
    public AudioSource audio_LevelStar;
    public AudioSource audio_LevelComplete;
    public AudioSource audio_LevelFail;
    
    public AudioSource audio_Truck;
    public AudioSource audio_Bike;


    void Awake()
    {
        // Unity's null test means a destroyed earlier instance is replaced too; while a live one
        // is registered, this instance stays alive but is never reached through the static field.
        if (_soundController == null)
        {
            _soundController = this;
        }

        // Both flags are forced on at every Awake, so settings chosen with the settings buttons
        // revert to on whenever a SoundController awakes, such as when a scene containing one is
        // loaded.
        MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, true);
        MyPrefs.SetBool(MyConstants.KEY_BGSOUND, true);

        // Runs for every instance, not just the registered one, so each copy outlives later scene
        // loads.
        DontDestroyOnLoad(gameObject);
    }


	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Reads the saved flag on each call rather than caching it, so MusicSFXButton's change applies
    /// to the very next effect.
    /// </summary>
    bool SFX_Sound()
    {
        if (MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND))
        {
                return true;
        }
        return false;
    }

    bool BG_Sound()
    {
        if (MyPrefs.GetBool(MyConstants.KEY_BGSOUND))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Does nothing while the background flag is off; SoundButton turns the flag on before calling
    /// this so the music can start.
    /// </summary>
    public void Play_BG()
    {
        if (BG_Sound())
        {
            // Skipping a source that is already playing keeps repeated calls from restarting the
            // music from the beginning.
            if (!audio_BG.isPlaying)
            {
                audio_BG.Play();
            }
        }
    }


    /// <summary>
    /// Every effect method below keeps one rule: play only while the effects flag is on, and
    /// restart the clip from its beginning if it is already playing.
    /// </summary>
    public void Play_CalculatorButton()
    {
        if (SFX_Sound())
            audio_CalculatorButton.Play();
    }
    public void Play_CreditCardMachineButton()
    {
        if (SFX_Sound())
        audio_CreditCardMachineButton.Play();
    }
    public void Play_CoinsCollect()
    {
        if (SFX_Sound())
            audio_CoinsCollect.Play();
    }
    public void Play_ItemOnMachine()
    {
        if (SFX_Sound())
            audio_ItemOnMachine.Play();
    }
    public void Play_ItemInBasket()
    {
        if (SFX_Sound())
            audio_ItemInBasket.Play();
    }
    public void Play_CustomerServed()
    {
        if (SFX_Sound())
        audio_CustomerServed.Play();
    }
    public void Play_CustomerPatienceComplete()
    {
        if (SFX_Sound())
        audio_CustomerPatienceComplete.Play();
    }
    public void Play_PowerUpsUpgrade()
    {
        if (SFX_Sound())
        audio_PowerUpsUpgrade.Play();
    }
    public void Play_CustomerPatienceIncreased()
    {
        if (SFX_Sound())
        audio_CustomerPatienceIncreased.Play();
    }
    public void Play_CustomerAutoServed()
    {
        if (SFX_Sound())
        audio_CustomerAutoServed.Play();
    }
    public void Play_HintsToggle()
    {
        if (SFX_Sound())
        audio_HintsToggle.Play();
    }
    public void Play_MachineUpgrade()
    {
        if (SFX_Sound())
        audio_MachineUpgrade.Play();
    }
    public void Play_GamePaused()
    {
        if (SFX_Sound())
        audio_GamePaused.Play();
    }
    public void Play_GameResumed()
    {
        if (SFX_Sound())
        audio_GameResumed.Play();
    }
    public void Play_PopUpEnabled()
    {
        if (SFX_Sound())
        audio_PopUpEnabled.Play();
    }
    public void Play_PopUpDisabled()
    {
        if (SFX_Sound())
        audio_PopUpDisabled.Play();
    }
    public void Play_StorePurchase()
    {
        if (SFX_Sound())
        audio_StorePurchase.Play();
    }
    public void Play_NoteCollectFromCustomer()
    {
        if (SFX_Sound())
        audio_NoteCollectFromCustomer.Play();
    }
    public void Play_NoteDeliverToCustomer()
    {
        if (SFX_Sound())
        audio_NoteDeliverToCustomer.Play();
    }
    public void Play_CreditCardCollectFromCustomer()
    {
        if (SFX_Sound())
        audio_CreditCardCollectFromCustomer.Play();
    }
    public void Play_CreditCardDeliverToCustomer()
    {
        if (SFX_Sound())
        audio_CreditCardDeliverToCustomer.Play();
    }
    public void Play_CreditCardSwipe()
    {
        if (SFX_Sound())
        audio_CreditCardSwipe.Play();
    }
    public void Play_SlipGenerating()
    {
        if (SFX_Sound())
        audio_SlipGenerating.Play();
    }
    public void Play_NFCMachine()
    {
        if (SFX_Sound())
        audio_NFCMachine.Play();
    }
    public void Play_MobileCollectFromCustomer()
    {
        if (SFX_Sound())
        audio_MobileCollectFromCustomer.Play();
    }
    public void Play_MobileDeliverToCustomer()
    {
        if (SFX_Sound())
        audio_MobileDeliverToCustomer.Play();
    }
    public void Play_CategoryItemsChange()
    {
        if (SFX_Sound())
        audio_CategoryItemsChange.Play();
    }
    public void Play_SettingsButton()
    {
        if (SFX_Sound())
            audio_SettingsButton.Play();
    }



    public void Play_Truck()
    {
        if (SFX_Sound())
        audio_Truck.Play();
    }

    public void Play_Bike()
    {
        if (SFX_Sound())
        audio_Bike.Play();
    }


    /// <summary>
    /// LevelPopUpsManager's star coroutine calls this once per star, about a quarter second apart.
    /// </summary>
    public void Play_LevelStar()
    {
        if (SFX_Sound())
        audio_LevelStar.Play();
    }
    public void Play_LevelComplete()
    {
        if (SFX_Sound())
        audio_LevelComplete.Play();
    }
    public void Play_LevelFail()
    {
        if (SFX_Sound())
        audio_LevelFail.Play();
    }






    /// <summary>
    /// Stop methods never check a flag, so they silence a source even while effects are off;
    /// stopping a source that is not playing has no effect.
    /// </summary>
    public void Stop_LevelComplete()
    {
        audio_LevelComplete.Stop();
    }

    public void Stop_LevelFail()
    {
        audio_LevelFail.Stop();
    }

    public void Stop_LevelStar()
    {
        audio_LevelStar.Stop();
    }





    public void Stop_Truck()
    {
        audio_Truck.Stop();
    }

    public void Stop_Bike()
    {
        audio_Bike.Stop();
    }

    public void Stop_SettingsButton()
    {
        audio_SettingsButton.Stop();
    }
    public void Stop_CategoryItemsChange()
    {
        audio_CategoryItemsChange.Stop();
    }
    public void Stop_MobileDeliverToCustomer()
    {
        audio_MobileDeliverToCustomer.Stop();
    }
    public void Stop_MobileCollectFromCustomer()
    {
        audio_MobileCollectFromCustomer.Stop();
    }
    public void Stop_NFCMachine()
    {
        audio_NFCMachine.Stop();
    }
    public void Stop_SlipGenerating()
    {
        audio_SlipGenerating.Stop();
    }
    public void Stop_CreditCardSwipe()
    {
        audio_CreditCardSwipe.Stop();
    }
    public void Stop_CreditCardDeliverToCustomer()
    {
        audio_CreditCardDeliverToCustomer.Stop();
    }
    public void Stop_CreditCardCollectFromCustomer()
    {
        audio_CreditCardCollectFromCustomer.Stop();
    }
    public void Stop_NoteDeliverToCustomer()
    {
        audio_NoteDeliverToCustomer.Stop();
    }
    public void Stop_NoteCollectFromCustomer()
    {
        audio_NoteCollectFromCustomer.Stop();
    }
    public void Stop_StorePurchase()
    {
        audio_StorePurchase.Stop();
    }
    public void Stop_PopUpDisabled()
    {
        audio_PopUpDisabled.Stop();
    }
    public void Stop_PopUpEnabled()
    {
        audio_PopUpEnabled.Stop();
    }
    public void Stop_GameResumed()
    {
        audio_GameResumed.Stop();
    }
    public void Stop_GamePaused()
    {
        audio_GamePaused.Stop();
    }
    public void Stop_MachineUpgrade()
    {
        audio_MachineUpgrade.Stop();
    }
    public void Stop_HintsToggle()
    {
        audio_HintsToggle.Stop();
    }
    public void Stop_CustomerAutoServed()
    {
        audio_CustomerAutoServed.Stop();
    }
    public void Stop_CustomerPatienceIncreased()
    {
        audio_CustomerPatienceIncreased.Stop();
    }
    public void Stop_PowerUpsUpgrade()
    {
        audio_PowerUpsUpgrade.Stop();
    }
    public void Stop_CustomerPatienceComplete()
    {
        audio_CustomerPatienceComplete.Stop();
    }
    public void Stop_CustomerServed()
    {
        audio_CustomerServed.Stop();
    }
    public void Stop_ItemInBasket()
    {
        audio_ItemInBasket.Stop();
    }
    public void Stop_ItemOnMachine()
    {
        audio_ItemOnMachine.Stop();
    }
    /// <summary>
    /// Called when LevelPopUpsManager's coin count-up finishes, ending the clip that each step
    /// restarted.
    /// </summary>
    public void Stop_CoinsCollect()
    {
        audio_CoinsCollect.Stop();
    }
    public void Stop_CreditCardMachineButton()
    {
        audio_CreditCardMachineButton.Stop();
    }
    public void Stop_CalculatorButton()
    {
        audio_CalculatorButton.Stop();
    }





    /// <summary>
    /// Pauses rather than stops and leaves the flag alone; SoundButton clears the flag itself right
    /// after calling this.
    /// </summary>
    public void Stop_BG()
    {
        audio_BG.Pause();
    }

    /// <summary>
    /// Only writes the flag; no music starts until Play_BG is called, which then sees the flag on.
    /// </summary>
    public void Enable_BG()
    {
        MyPrefs.SetBool(MyConstants.KEY_BGSOUND, true);
    }

    /// <summary>
    /// Effects resume from the next Play_ call, since each reads the flag then.
    /// </summary>
    public void Enable_SFXSound()
    {
        MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, true);
    }

    /// <summary>
    /// Unlike Stop_BG, this stops playback and clears the flag in one call.
    /// </summary>
    public void Disable_BG()
    {
        audio_BG.Stop();
        MyPrefs.SetBool(MyConstants.KEY_BGSOUND, false);
    }

    /// <summary>
    /// Only writes the flag; an effect already playing is not stopped.
    /// </summary>
    public void Disable_SFXSound()
    {
        MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, false);
    }
}
