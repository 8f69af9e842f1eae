/*
 * Opens urlString when pressed, skipping a null or empty value.
 */
using UnityEngine;

[System.Serializable]
public class GotoUrl : MonoBehaviour {
	public string urlString;
	public void Start() {
	}
	public void Update() {
	}
	public void OnMouseDown() {
		if (!string.IsNullOrEmpty(urlString)) Application.OpenURL(urlString);
	}
}
