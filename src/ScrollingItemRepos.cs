/*
 * Lays out UI items in a diagonal chain on enable and on Start, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScrollingItemRepos : MonoBehaviour {

    public RectTransform[] rectItems;
    public int spacingX;
    public int spacingY;
	// Use this for initialization
    void OnEnable () {
        Repos();
    }
	void Start () {
        Repos();
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void Repos ()
    {
        // Each item sits spacingX right of and spacingY below the one before it; the first is not
        // moved.
        for(int i = 0; i< rectItems.Length - 1;i++)
        {
            rectItems[i + 1].transform.localPosition = new Vector3(rectItems[i].transform.localPosition.x + spacingX, rectItems[i].transform.localPosition.y - spacingY,0);
        }
    }
}
