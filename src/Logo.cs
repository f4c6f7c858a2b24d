/*
 * Each time the object is enabled, tweens it once from its current local position to
 * endingPosition, with an overshooting ease.
 */
using UnityEngine;

public class Logo : MonoBehaviour
{
    public GameObject thisLogo;
    public Vector3 endingPosition;
    public float timeToAnimate;

    /// <summary>
    /// This runs on every enable, not only the first.
    /// </summary>
    private void OnEnable()
    {
        LogoAnimation();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LogoAnimation()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", endingPosition, "time", timeToAnimate, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
    }
     
}
