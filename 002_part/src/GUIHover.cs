/*
 * Swaps the GUITexture on this object between normalTexture and hoverTexture as the mouse enters,
 * leaves, presses and releases. Textures are compared by name, and the attached audio plays only
 * when a press itself makes the swap.
 */
using UnityEngine;

[System.Serializable]
public class GUIHover : MonoBehaviour {
	public Texture2D normalTexture;
	public Texture2D hoverTexture;
	public void Start() {
	}
	public void OnMouseExit() {
		if (guiTexture.texture.name == hoverTexture.name) guiTexture.texture = normalTexture;
	}
	public void OnMouseUp() {
		if (guiTexture.texture.name == hoverTexture.name) guiTexture.texture = normalTexture;
	}
	public void OnMouseEnter() {
		if (guiTexture.texture.name == normalTexture.name) guiTexture.texture = hoverTexture;
	}
	public void OnMouseDown() {
		if (guiTexture.texture.name == normalTexture.name) {
			guiTexture.texture = hoverTexture;
			if (guiTexture.audio) guiTexture.audio.Play();
		}
	}
}
