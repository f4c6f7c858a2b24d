/*
 * Moves a TextMesh's MeshRenderer to the chosen sorting layer and order once on Start, so the text
 * draws in order among sprites. It does nothing if no TextMesh is assigned.
 */
using UnityEngine;

public class TextMeshScript : MonoBehaviour {

	public TextMesh			textMesh;

	MeshRenderer 			textMeshRenderer;
	public string 			sortingLayerName = "Default";
	public int  			sortingOrder;


	void Start () {
		if (textMesh) {
			// The renderer is cached only when a TextMesh exists; otherwise the sort step below is
			// skipped.
			textMeshRenderer = textMesh.GetComponent<MeshRenderer>();
		}
		SortTextMeshToDisplay ();
	}


	void Update () {
		
	}

	void SortTextMeshToDisplay () {
		if (textMeshRenderer) {
			textMeshRenderer.sortingLayerName = sortingLayerName;
			textMeshRenderer.sortingOrder = sortingOrder;
		}
	}
}
