/*
 * Updates the counters on the game and level-complete screens. Most setters write the number
 * straight away and turn on the text's TweenScale. SetCoinsCountTextFunction instead counts the
 * coin text up one step at a time, with sound, particles and a blinking shine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
	public Text coinsCountText;
	public GameObject shineOnCoins;
	public ParticleSystem coinsParticles;
	public Text basketsCountText;
	public Text customersCountText;
	public Text candiesCountText;
	public Text robotsCountText;
	public GamePlayManager gp_Manager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Level Complete Page
	public void SetCoinsCountTextAtLevelComplete(int count)
	{
		coinsCountText.text = string.Empty+count;
	}

	public void SetCoinsCountTextFunction(int count)
	{
		if(SoundController._soundController)
		{
			SoundController._soundController.Play_CoinsCollect ();
		}
		coinsParticles.Play ();
		StartCoroutine ("SetLevelCoinsCount_E",count);
	}

	IEnumerator SetLevelCoinsCount_E (int count)
	{
		coinsCountText.gameObject.GetComponent<TweenScale> ().enabled = true;
		// The text must hold a plain integer, because counting starts from the value already
		// shown.
		int tempVal = int.Parse (coinsCountText.text);
		// Counts up to count inclusive at 0.01 s per step, so 5 to 8 shows 5, 6, 7 and 8. If count
		// is below the shown value, the loop is skipped and the text stays as it is.
		while(tempVal <= count)
		{
			if(SoundController._soundController)
			{
				SoundController._soundController.Play_CoinsCollect ();
			}
			coinsCountText.text = string.Empty + tempVal;
			if(shineOnCoins.activeSelf == true)
			{
				shineOnCoins.SetActive (false);
			}
			else
			{
				shineOnCoins.SetActive(true);
			}
			yield return new WaitForSeconds(0.01f);
			// Particles stop two steps before the end; in the 5-to-8 example, that happens right
			// after 6 is shown.
			if(tempVal == count - 2)
			{
				coinsParticles.Stop();
			}
			tempVal += 1;
		}
		// Stopped again here for counts where tempVal never equals count - 2, such as when the
		// count is already reached.
		coinsParticles.Stop ();
		shineOnCoins.SetActive (false);
		coinsCountText.gameObject.GetComponent<TweenScale> ().enabled = false;
		if(SoundController._soundController)
		{
			SoundController._soundController.Stop_CoinsCollect ();
		}
	}

	public void SetBasketsCountText (int count)
	{
		basketsCountText.gameObject.GetComponent<TweenScale> ().enabled = true;
		basketsCountText.text = string.Empty+count;
	}

	public void SetCustomersCountText (int count)
	{
		customersCountText.gameObject.GetComponent<TweenScale> ().enabled = true;
		// Shown as the count over the current level's total customer count.
		customersCountText.text = string.Empty+count+" / "+gp_Manager.levelManager.currentLevelInfo.totalCustomerCount.ToString();
	}

	public void SetCandiesCountText (int count)
	{
		candiesCountText.gameObject.GetComponent<TweenScale> ().enabled = true;
		candiesCountText.text = string.Empty+count;
	}

	public void SetRobotsCountText (int count)
	{
		robotsCountText.gameObject.GetComponent<TweenScale> ().enabled = true;
		robotsCountText.text = string.Empty+count;
	}
}
