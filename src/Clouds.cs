using UnityEngine;

public class Clouds : MonoBehaviour
{
    public Vector3 endingPosition;
    public float timeToAnimate;
    // Start is called before the first frame update
    void Start()
    {
        Animate();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Animate()
    {
        // Moves in local space. "loop" snaps back to the start and repeats forever at constant
        // speed.
        iTween.MoveTo(gameObject, iTween.Hash("position", endingPosition, "time", timeToAnimate, "easeType", iTween.EaseType.linear, "islocal", true, "looptype", "loop"));
    }
}
