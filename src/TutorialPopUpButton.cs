using UnityEngine;

public class TutorialPopUpButton : MonoBehaviour
{
    public GameObject gameObjectForNextFunction;
    public string functionToCall;
    public GameObject thisPopUp;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs a collider on this object. It calls the named method on the target, then hides the
    /// hint.
    /// </summary>
    void OnMouseUp()
    {
        gameObjectForNextFunction.SendMessage(functionToCall);
        thisPopUp.SetActive(false);
    }
}
