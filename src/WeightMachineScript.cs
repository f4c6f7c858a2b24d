using UnityEngine;

/// <summary>
/// Shows the chosen item and its price on the scale.
/// </summary>
public class WeightMachineScript : MonoBehaviour {

	public	GameObject		machineBase;
	public 	TextMesh		itemCostTextMesh;

	public	SpriteRenderer	itemOnMachineSpriteRenderer;

	public float			yPositionForBase;

	public Vector3			defaultBasePosition;
	public GamePlayManager	gameManager;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void AssignItemSpriteOnMachine ( Sprite _itemSprite , float _itemPrice) {
		itemOnMachineSpriteRenderer.sprite = _itemSprite;
		// assing price here.
		itemCostTextMesh.text = _itemPrice + "$";
		EnableItemOnMachineWithAnimation ();
	}

	public void EnableItemOnMachineWithAnimation () {

		if (SoundController._soundController) {
			SoundController._soundController.Play_ItemOnMachine ();
		}
	}

	public void ResetMachineBase () {
	}
}
