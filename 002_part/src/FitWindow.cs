/*
 * At start, stretches this GUITexture's pixel inset over the whole screen, with its corner at 0,0
 * and a size of Screen.width by Screen.height.
 */
using UnityEngine;

public class FitWindow : MonoBehaviour
{

	void Start (){
	
		int width = Screen.width;
		int height = Screen.height;
	
		int newwidth = width;
		int newheight = height;
		int newmarginLeft= 0;
		int newmarginTop= 0;
	
		Rect inset = transform.guiTexture.pixelInset;
        inset.width = newwidth;//x
		inset.height=newheight;//y
		inset.x=newmarginLeft;//left
		inset.y=newmarginTop;//top
		transform.guiTexture.pixelInset = inset;
	
	}


}
