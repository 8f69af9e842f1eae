/*
 * On click, calls checkBuy on the Roads component of roads when type is true, otherwise cancelBuy.
 */
using UnityEngine;

public class BuyRoadOkNo : MonoBehaviour
{
	
	public GameObject roads;
    public bool type = true;
	
	void OnMouseDown()
	{

        if (type == true)
        {

            Roads road = roads.GetComponent<Roads>();
            road.checkBuy();

        }
        else
        {
            Roads road = roads.GetComponent<Roads>();
            road.cancelBuy();
        }
	   
		
	}
}
