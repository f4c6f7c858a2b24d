/*
 * On mouse release, while GamePlayManager.isGameActive is true, asks the manager to show this
 * button's category and may advance the tutorial.
 */
using UnityEngine;

public class CategoryButton : MonoBehaviour {

	public GameObject[] buttonEnabledSprite_GO;
	public int indexForEnabledSprite;

	public int myCategoryID;
	public string myCategoryName;

	public CategoryButtonManager categoryButtonManager;
	public GamePlayManager gp_Manager;

	public bool isInTutorial;

	public TutorialManager t_Manager;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnMouseUp ()
	{
		Debug.Log ("-- Mouse Up -- "+GamePlayManager.isGameActive);
		if (GamePlayManager.isGameActive) {
			categoryButtonManager.EnableCategory(myCategoryID);

			// Both the manager's tutorial flag and this button's own flag must be set, so only
			// marked buttons advance the tutorial.
			if(gp_Manager.isTutorial && isInTutorial)
			{
				t_Manager.EnableTableItem();
			}
		}
	}
}
