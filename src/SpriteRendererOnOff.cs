/*
 * Loops showing this object's sprite for 0.2 s and hiding it for 0.1 s plus a random 1 or 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteRendererOnOff : MonoBehaviour {

    SpriteRenderer sr;
    int ran;

    bool isFirstTime = true;

    void OnEnable()
    {
        // OnEnable runs before Start on first activation, while sr is still unset, so the first
        // loop starts from Start and later re-enables restart it.
        if (!isFirstTime)
        {
            StartCoroutine(EyeBlinkAnimE());
        }
    }
    // Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
        StartCoroutine(EyeBlinkAnimE());
        isFirstTime = false;
    }

    IEnumerator EyeBlinkAnimE ()
    {
        while (true)
        {
            ran = UnityEngine.Random.Range(1, 3);
            sr.enabled = true;
            yield return new WaitForSeconds(0.2f);
            sr.enabled = false;
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(ran);
        }
    }

}
