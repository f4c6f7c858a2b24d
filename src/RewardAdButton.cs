/*
 * While enabled, repeatedly draws attention to rewardButton with a quick scale pulse and then a
 * full spin. Each effect adds a tween component, runs it for a while, then switches it off and
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardAdButton : MonoBehaviour
{
    public GameObject rewardButton;

    private void OnEnable()
    {
        // The first cycle runs after 0.2 s and then every 2.8 s. One cycle lasts about 0.01 + 0.18
        // + 0.2 + 0.5 = 0.89 s, so cycles do not overlap.
        InvokeRepeating("PlayRotatingPingPongStart", 0.2f, 2.8f);
    }

    private void OnDisable()
    {
        // Cancels every pending Invoke on this component, which stops the repeating cycle.
        CancelInvoke();
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayRotatingPingPongStart()
    {
        StartCoroutine("PlayRotatingPingPong", rewardButton.gameObject);
    }
    IEnumerator PlayRotatingPingPong(GameObject image)
    {

        yield return new WaitForSeconds(0.01f);
        image.AddComponent<TweenScale>();
        image.GetComponent<TweenScale>().from = new Vector2(1f, 1f);
        image.GetComponent<TweenScale>().to = new Vector2(1.1f, 1.1f);
        // With PingPong and a 0.1 s duration, the 0.18 s wait lets the scale rise to 1.1 and
        // almost return before the tween is switched off.
        image.GetComponent<TweenScale>().duration = 0.1f;
        image.GetComponent<TweenScale>().style = UITweener.Style.PingPong;

        image.GetComponent<TweenScale>().enabled = true;
        yield return new WaitForSeconds(0.18f);
        image.GetComponent<TweenScale>().enabled = false;
        Destroy(image.GetComponent<TweenScale>());
        yield return new WaitForSeconds(0.2f);
        image.AddComponent<TweenRotation>();
        image.GetComponent<TweenRotation>().from = new Vector3(0f,0f,0f);
        image.GetComponent<TweenRotation>().to = new Vector3(0f,0f,-360f);
        image.GetComponent<TweenRotation>().duration = 0.5f;
        image.GetComponent<TweenRotation>().style = UITweener.Style.Once;

        image.GetComponent<TweenRotation>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        image.GetComponent<TweenRotation>().enabled = false;
        // Resetting to identity clears whatever angle the tween left, so the next spin starts from
        // zero.
        image.transform.localRotation = Quaternion.identity;
        Destroy(image.GetComponent<TweenRotation>());
    }
}
