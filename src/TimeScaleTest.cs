using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeScaleTest : MonoBehaviour
{
    public float timeScale = 1;

    // Start is called before the first frame update
    void Start()
    {
        // The name string must match the coroutine method exactly, or nothing starts.
        StartCoroutine("ajeeb");
    }

    // Update is called once per frame
    void Update()
    {
        // Written every frame, so the Inspector value overrides any timeScale set elsewhere.
        Time.timeScale = timeScale;
    }

    private IEnumerator ajeeb()
    {
        while (true)
        {
            Debug.Log("ajeeb time" + Time.time);
            // Real-time wait: logs every 0.1 real seconds, while Time.time advances by timeScale.
            yield return new WaitForSecondsRealtime(0.1f);
            Debug.Log("ajeeb" + Time.time);
        }

    }

}
