using UnityEngine;

public class Bike : MonoBehaviour
{
    public Vector3 endingPosition;
    public float timeToAnimateBike;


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
            SoundController._soundController.Play_Bike();
        }
        // "loop" snaps back to the start and repeats at constant speed. The bike sound is
        // requested once, not on each loop.
        iTween.MoveTo(gameObject, iTween.Hash("position", endingPosition, "time", timeToAnimateBike, "easeType", iTween.EaseType.linear, "islocal", true, "looptype", "loop"));
    }
}
