/*
 * Animates an eye on this object's SpriteRenderer by cycling three sprites, loaded from Resources
 * paths set in the inspector, with random blink counts and pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteRendererEyeBlink : MonoBehaviour {

    public string eyeFullOpenLocation;
    public string eyeHalfOpenLocation;
    public string eyeFullClosLocation;

    SpriteRenderer srOfThis;
    Sprite spriteEyeFullOpen;
    Sprite spriteEyeHalfClose;
    Sprite spriteEyeFullClosed; 


    int ran;
    int animExecution;
	// Use this for initialization
	void Start () {
        srOfThis = GetComponent<SpriteRenderer>();

        spriteEyeFullOpen = Resources.Load<Sprite>(eyeFullOpenLocation);
        spriteEyeHalfClose = Resources.Load<Sprite>(eyeHalfOpenLocation);
        spriteEyeFullClosed = Resources.Load<Sprite>(eyeFullClosLocation);
        
        StartCoroutine(EyeBlinkE());


	}

    IEnumerator EyeBlinkE ()
    {
        yield return new WaitForSeconds(2);
        while (true)
        {
            // Random.Range with ints excludes the maximum, so ran is a pause of 1 to 3 seconds and
            // animExecution is 1 or 2 blinks.
            ran = UnityEngine.Random.Range(1, 4);
            animExecution = UnityEngine.Random.Range(1, 3);
            for (int i = 0; i < animExecution; i++)
            {
                // One blink goes open, half, closed, half, open, taking 0.1 + 0.05 + 0.1 + 0.05 +
                // 0.1 = 0.4 s.
                srOfThis.sprite = spriteEyeFullOpen;
                yield return new WaitForSeconds(0.1f);
                srOfThis.sprite = spriteEyeHalfClose;
                yield return new WaitForSeconds(0.05f);
                srOfThis.sprite = spriteEyeFullClosed;
                yield return new WaitForSeconds(0.1f);
                srOfThis.sprite = spriteEyeHalfClose;
                yield return new WaitForSeconds(0.05f);
                srOfThis.sprite = spriteEyeFullOpen;
                yield return new WaitForSeconds(0.1f);
            }

            // For example, 2 blinks and a ran of 3 give 0.8 s of blinking, then 3 s open before
            // the next round.
            srOfThis.sprite = spriteEyeFullOpen;
            yield return new WaitForSeconds(ran);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
