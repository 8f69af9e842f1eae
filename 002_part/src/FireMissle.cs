/*
 * Fires a missile at the target pointer's on-screen position. The click turns that position into a
 * point on the ground plane and swaps the GUI screens. It then spawns the missile prefab far from
 * play and an explosion at the target, and starts the camera, missile and base animations.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FireMissle : MonoBehaviour
{
	public Camera mainCam;
	
	public GameObject prefab;
	
	public GameObject[] hideScreenArr;
	
	public GameObject targetPointer;
	
	public GameObject explosionPrefab;
	
	public GameObject militaryBaseGUI;
	
	public virtual void OnMouseDown()
	{
		mainCam = Camera.mainCamera;
		// Screen point is the pointer's horizontal centre and half its height below inset.y: inset
		// (100, 200, 40, 60) gives (120, 170).
		float xPos = targetPointer.guiTexture.pixelInset.x + targetPointer.guiTexture.pixelInset.width / 2;
		float yPos = targetPointer.guiTexture.pixelInset.y;
		Rect inset = targetPointer.guiTexture.pixelInset;
		// Z of 80 is the depth in front of the camera for ScreenToWorldPoint; y is then forced to
		// 0 so the explosion sits on the ground.
		Vector3 newWithinCameraPosition = new Vector3(xPos, yPos - inset.height / 2, 80);
		Vector3 initialTarget = mainCam.ScreenToWorldPoint(newWithinCameraPosition);
		initialTarget.y = 0;
		militaryBaseGUI.active = true;
		//--hide the screens
		foreach (GameObject obj in hideScreenArr)
		{
			obj.active = false;
		}
		GameObject prefabCopy = (GameObject) Instantiate(prefab, new Vector3(-2000, -2000, -2000), Quaternion.identity);
		GameObject childRocket = null;
		// If several children are named "missle" the last one wins; the animation call below needs
		// at least one.
		foreach (Transform child in prefabCopy.transform)
		{
			if (child.name == "missle")
			{
				childRocket = child.gameObject;
			}
		}
		GameObject explosionCopy = (GameObject) Instantiate(explosionPrefab, initialTarget, Quaternion.identity);
		mainCam.animation.Play("DisableChooseRocketTarget");
		childRocket.animation.Play("MissleFire");
		prefabCopy.animation.Play("DestroyMilitaryBase");
	}
}
