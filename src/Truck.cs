using UnityEngine;

public class Truck : MonoBehaviour
{
    public Vector3 endingPosition;

    public float timeToAnimateTruck;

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
        if (SoundController._soundController)
        {
            SoundController._soundController.Play_Truck();
        }
        // "loop" snaps back and repeats forever. The truck sound is requested once, not on each
        // loop.
        iTween.MoveTo(gameObject, iTween.Hash("position", endingPosition, "time", timeToAnimateTruck, "easeType", iTween.EaseType.linear, "islocal", true, "looptype", "loop"));
    }
}
