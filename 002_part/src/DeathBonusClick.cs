/*
 * Treats this object's GUITexture pixel inset as a touch button: Update rebuilds the rect each
 * frame and routes each touch inside it to a handler by phase. A Began touch calls
 * deathBonusEnable on tracker's Movement if tracker is set; an Ended or Canceled touch inside the
 * rect, or disabling the object, rearms the button.
 */
using UnityEngine;

public class DeathBonusClick : MonoBehaviour
{
	public GameObject tracker;
	public Rect thisRect;
	public  bool beginFlag = false;
	
	public virtual bool touchBegin () {
	   // beginFlag latches the press, so further Began touches do nothing until it is cleared.
	   if(beginFlag == true) return false;
	   beginFlag = true;
	   
	   if(tracker){
	   
	     Movement move = (Movement) tracker.GetComponent(typeof(Movement));
	     move.deathBonusEnable();
	   
	   }
	   
	   return false;
	}
	
	public virtual void  touchEnded () {
	    beginFlag = false;
	
	}
	public virtual void touchStatic () {
	
	}
	public virtual void  touchCanceled () {
	     beginFlag = false;
	
	}
	
	
	public virtual void OnDisable () {
	
	    beginFlag = false;
	
	}
	
	//Update is called once per frame
	public virtual void Update () {
	    // Built anew each frame so that a moved or resized inset is matched.
	    thisRect = new Rect(this.transform.guiTexture.pixelInset.x,this.transform.guiTexture.pixelInset.y,this.transform.guiTexture.pixelInset.width,this.transform.guiTexture.pixelInset.height);
	   // Handle finger movements based on touch phase
	   foreach (Touch touch in Input.touches) {
	      Vector2 pos = new Vector2(touch.position.x,touch.position.y);
		  
		  //Moving Fire Button
	      if(touch.phase == TouchPhase.Began && thisRect.Contains(pos)) touchBegin();
	    
	      if( touch.phase == TouchPhase.Ended && thisRect.Contains(pos)) touchEnded();

	      if(touch.phase == TouchPhase.Canceled && thisRect.Contains(pos)) touchCanceled();
	
		  if(touch.phase == TouchPhase.Stationary  && thisRect.Contains(pos)) touchStatic();
		  
	      }
    }
}
