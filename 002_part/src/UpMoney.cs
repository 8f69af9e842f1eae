/*
 * Each frame, moves this money texture toward the top-left corner. Near the end it fades the
 * texture out, signals moneyUp once, and then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class UpMoney : MonoBehaviour {
	
	private bool soundFlag;
	
	virtual public void Update() {
		// With t = 0.1, SmoothStep moves 2.8% of the remaining distance per frame, so the speed
		// depends on the frame rate.
		float x = Mathf.SmoothStep(guiTexture.pixelInset.x, 25, 0.1f);
		Rect inset = guiTexture.pixelInset;
		inset.x = x;
		guiTexture.pixelInset = inset;
		float y = Mathf.SmoothStep(guiTexture.pixelInset.y, Screen.height - 25, 0.1f);
		inset = guiTexture.pixelInset;
		inset.y = y;
		guiTexture.pixelInset = inset;
		
		// Desapear between x = [30, 180]
		if (guiTexture.pixelInset.x <= 180) {
			float a = Mathf.SmoothStep(guiTexture.color.a, 0, 0.2f);
			Color color = guiTexture.color;
			color.a = a;
			guiTexture.color = color;
			// soundFlag ensures moneyUp is called only once, even though the fade runs for many
			// frames.
			if (!soundFlag) {
				GameObject tracker = GameObject.Find("tracker");	
				Movement movement = (Movement) tracker.GetComponent(typeof(Movement));
				movement.moneyUp();
				soundFlag = true;
			}
		}
		
		// The target x is 25, so the inset eventually drops below 30 and the object is removed.
		if (guiTexture.pixelInset.x <= 30) Destroy(transform.gameObject);
	}
}
