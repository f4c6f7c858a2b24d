/*
 * Plays a looping face animation for one of three moods on one sprite renderer. Each Set method
 * stops the other two mood coroutines by name, blanking the sprite, then starts its own. After 1
 * s, that coroutine repeats bursts until stopped: blank, play the mood's sprites forward and back
 * down to the first, blank, then pause. ran and animExecution are shared by all three loops and
 * rerolled each cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpressionsManager : MonoBehaviour 
{
    public Sprite[] AngrySprites, HappySprites,NormalSprites;
    public SpriteRenderer myExpressionsSpriteRenderer;
    
    public float timeToChangeExpressionsSprite;
    int ran,animExecution;
    
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void SetAngryExpressions()
    {
        DisableHappyExpressions();
        DisableNormalExpressions();
        StartCoroutine("SetAngryExpressions_E");
    }

    IEnumerator SetAngryExpressions_E()
    {
        yield return new WaitForSeconds(1f);
        while(true)
        {
            // Integer Random.Range excludes the maximum, so ran is a 1 to 3 second pause and
            // animExecution is 1 or 2 bursts per cycle.
            ran = Random.Range(1,4);
            animExecution = Random.Range(1,3);
            for(int k = 0; k < animExecution; k++)
            {
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(0.1f);
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(0.1f);
                float waitTime = 0.05f;
                for(int i = 0; i < AngrySprites.Length; i++)
                {
                    myExpressionsSpriteRenderer.sprite = AngrySprites[i];
                    yield return new WaitForSeconds(waitTime);
                    // waitTime alternates: 0.05 + (0.1 - 0.05) gives 0.1, then 0.05 + (0.1 - 0.1)
                    // gives 0.05, so frames get uneven timing. The value carries over from the
                    // forward loop into the backward one.
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                
                
                // Starts one before the last sprite so the last frame is not shown twice; with 4
                // sprites the order is 0,1,2,3,2,1,0. With a single sprite, this loop does not
                // run.
                for(int i = AngrySprites.Length - 1 - 1; i >= 0; i--)
                {
                    myExpressionsSpriteRenderer.sprite = AngrySprites[i];
                    yield return new WaitForSeconds(waitTime);
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(ran);
            }
        }
    }

    public void SetHappyExpressions()
    {
        DisableAngryExpressions();
        DisableNormalExpressions();
        StartCoroutine("SetHappyExpressions_E");
    }

    IEnumerator SetHappyExpressions_E()
    {
        yield return new WaitForSeconds(1f);
        while(true)
        {
            ran = Random.Range(1,4);
            animExecution = Random.Range(1,3);
            for(int k = 0; k < animExecution; k++)
            {
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(0.1f);
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(0.1f);
                float waitTime = 0.05f;
                for(int i = 0; i < HappySprites.Length; i++)
                {
                    myExpressionsSpriteRenderer.sprite = HappySprites[i];
                    yield return new WaitForSeconds(waitTime);
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                
                
                for(int i = HappySprites.Length - 1 - 1; i >= 0; i--)
                {
                    myExpressionsSpriteRenderer.sprite = HappySprites[i];
                    yield return new WaitForSeconds(waitTime);
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(ran);
            }
        }
    }

    public void SetNormalExpressions()
    {
        DisableAngryExpressions();
        DisableHappyExpressions();
        StartCoroutine("SetNormalExpressions_E");
    }

    IEnumerator SetNormalExpressions_E()
    {
        yield return new WaitForSeconds(1f);
        while(true)
        {
            ran = Random.Range(1,4);
            animExecution = Random.Range(1,3);
            for(int k = 0; k < animExecution; k++)
            {
                myExpressionsSpriteRenderer.sprite = null;
                yield return new WaitForSeconds(0.1f);
                float waitTime = 0.05f;
                for(int i = 0; i < NormalSprites.Length; i++)
                {
                    myExpressionsSpriteRenderer.sprite = NormalSprites[i];
                    yield return new WaitForSeconds(waitTime);
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                
                for(int i = NormalSprites.Length - 1 - 1; i >= 0; i--)
                {
                    myExpressionsSpriteRenderer.sprite = NormalSprites[i];
                    yield return new WaitForSeconds(waitTime);
                    waitTime = 0.05f + (0.1f - waitTime);
                }
                myExpressionsSpriteRenderer.sprite = null;
                // Unlike the angry and happy loops, the normal loop blanks only 0.1 s before and
                // after each burst, and takes the random pause once per cycle, after all bursts.
                yield return new WaitForSeconds(.1f);
            }
            myExpressionsSpriteRenderer.sprite = null;
            yield return new WaitForSeconds(ran);
        }
    }

    /// <summary>
    /// Stopping by string only halts coroutines started with that same string, which is how all
    /// three Set methods start them.
    /// </summary>
    public void DisableAngryExpressions()
    {
        myExpressionsSpriteRenderer.sprite = null;
        StopCoroutine("SetAngryExpressions_E");
    }
    public void DisableHappyExpressions()
    {
        myExpressionsSpriteRenderer.sprite = null;
        StopCoroutine("SetHappyExpressions_E");
    }
    public void DisableNormalExpressions()
    {
        myExpressionsSpriteRenderer.sprite = null;
        StopCoroutine("SetNormalExpressions_E");
    }
}
