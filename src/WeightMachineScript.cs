/*
 * Shows an item on the weighing machine. It sets the item's sprite and prints its price with
 * invariant culture and a $ suffix, so 2.5 shows as 2.5$ in every locale. It then plays a sound
 * and moves the base down to yPositionForBase over 0.3 s. ResetMachineBase moves the base back to
 * defaultBasePosition.
 */
using UnityEngine;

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
		itemCostTextMesh.text = _itemPrice.ToString (System.Globalization.CultureInfo.InvariantCulture) + "$";
		EnableItemOnMachineWithAnimation ();
	}

	public void EnableItemOnMachineWithAnimation () {

		if (SoundController._soundController) {
			// The sound only plays if a SoundController exists.
			SoundController._soundController.Play_ItemOnMachine ();
		}
		// The base sinks under the item's weight.
		iTween.MoveTo (machineBase, iTween.Hash ("position", new Vector3 (machineBase.transform.localPosition.x, yPositionForBase, machineBase.transform.localPosition.z), "time", 0.3f, "islocal", true));
	}

	public void ResetMachineBase () {
		// islocal makes defaultBasePosition a local position, matching the local x and z kept when
		// the base sinks.
		iTween.MoveTo (machineBase, iTween.Hash ("position", defaultBasePosition, "time", 0.3f, "islocal", true));
	}
}
