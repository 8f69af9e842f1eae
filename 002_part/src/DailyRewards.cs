using UnityEngine;

public class DailyRewards : MonoBehaviour
{
	
	//These arrays store the 10 reward icons and their used/unused markers.
	public GameObject[] rewardsIcons;
	/// <summary>
	/// rewardUsed and rewardUnused need at least 10 entries, one per day index 0 to 9.
	/// </summary>
	public GameObject[] rewardUsed;
	public GameObject[] rewardUnused;
	
	
	//Use this for initialization
	//This fucntion gets the time at which the last daily reward was shown.
	//If the day elapsed is less than 10 it enables the daily reward panel.
	void Start ()
	{
		// With no stored offer time, the current time is used, so the day index comes out as 0.
		string offerTime = PlayerPrefs.GetString("OFFER_TIME",System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
	    System.DateTime offerDate = System.Convert.ToDateTime(offerTime, System.Globalization.CultureInfo.InvariantCulture);
	    System.TimeSpan difference = offerDate - System.DateTime.Now; 
		// The difference is negative once time has passed, and the cast truncates toward zero. For
		// example, 2.7 days elapsed gives -2, which Abs turns into day 2.
		int index = (int) difference.TotalDays;
		
		index = (int)Mathf.Ceil(Mathf.Abs(index));
		
		if(index<=9)
		{
		   // A stored key for today's slot hides the panel without touching the icons.
		   if(PlayerPrefs.HasKey("REWARDS_"+index))
		   {
		     transform.active = false;
	         return;	   
		   }   
		
		   // Iterate 10 times and on each iteration show whether the reward of that day is used or unused.
		   // The states are read from playerprefs.
		   for (int i=0; i<10; i++)
		   {
		     //Iterate 10 times.
			 if(rewardsIcons[i])
			 {
			 //Getting the script attached in each 10 icons
			 UseRewards useRewards;
			 useRewards = (UseRewards) rewardsIcons[i].GetComponent(typeof(UseRewards));
			 useRewards.dayIndex = index;
			 
			   // Today's slot shows no marker until its key exists. Earlier days show used or
			   // unused, and later days show nothing.
			   if(i==index)
			   {
			     if(PlayerPrefs.HasKey("REWARDS_"+i))
				 {
				   if ( PlayerPrefs.GetString("REWARDS_"+i,"UNUSED") == "USED")
				   {
				     rewardUsed[i].active=true;
					 rewardUnused[i].active = false;
					}	 
					 else
				   {
				     rewardUnused[i].active=true;
					 rewardUsed[i].active = false;
					}					
				 }
				 else
				 {
				     rewardUsed[i].active = false;
					 rewardUnused[i].active = false;
				 }
				
				
			   }
			   else
			   {
			    if(i<index)
				{
				 if ( PlayerPrefs.GetString("REWARDS_"+i,"UNUSED") == "USED")
				 {
				   rewardUsed[i].active=true;
				   rewardUnused[i].active = false;
				 }	 
				 else
				 {
				   rewardUnused[i].active=true;
				   rewardUsed[i].active = false;
				 }					
				
				}
				else
				{
				    rewardUsed[i].active = false;
				    rewardUnused[i].active = false;
				}
			   }
			
			 }
			 
		   }

		}
		else
		{
		  transform.active = false;
		  return;
		}
		
		
		
	}

	//Update is called once per frame
	void Update ()
	{
		// The back key hides the panel.
		if (Input.GetKeyDown(KeyCode.Escape)) {
	      transform.active = false;
		  return;
		
		}
		
	}
	

}
