/*
 * Drags targetPointer so its centre sits under the first touch while that touch moves.
 */
using UnityEngine;
[System.Serializable]
public class ChooseTarget : MonoBehaviour
{
    public GameObject targetPointer;
    public virtual void Update()
    {
        if ((Input.touchCount > 0))
        {
            if ((Input.GetTouch(0).phase == TouchPhase.Moved))
            {
                Vector2 touchPos = Input.GetTouch(0).position;
                // Subtracting half the size centres the texture: a touch at x 300 with width 64
                // puts the left edge at 268.
                float xPos = touchPos.x - (targetPointer.guiTexture.pixelInset.width / 2);
                Rect localRect = targetPointer.guiTexture.pixelInset;
                localRect.x = xPos;
                targetPointer.guiTexture.pixelInset = localRect;
                float yPos = touchPos.y - (targetPointer.guiTexture.pixelInset.height / 2);
                Rect localRect2 = targetPointer.guiTexture.pixelInset;
                localRect2.y = yPos;
                targetPointer.guiTexture.pixelInset = localRect2;
            }
        }
    }
}
