using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FillRateScript : MonoBehaviour {

	public float			timeToFillImage;
	public Image			thisImage;

	public float			initialFillAmount;
	public float			finalFillAmount;

	void OnEnable () {
		thisImage.fillAmount = initialFillAmount;
		StartCoroutine ("FillImage");
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// The fill follows elapsed time over timeToFillImage. For example, with 2s at 1s elapsed it is
	/// 0.5. Updates stop once the fill reaches finalFillAmount, where it ends.
	/// </summary>
	IEnumerator FillImage () {
		float timer = 0f;
		while (timer < timeToFillImage) {
			if (thisImage.fillAmount < finalFillAmount) {
				thisImage.fillAmount = Mathf.Min (timer / timeToFillImage, finalFillAmount);
			}
			timer += Time.deltaTime;
			yield return null;
		}
		thisImage.fillAmount = finalFillAmount;
	}
}
