/*
 * Toggles the engine palette between heights y = 0 and y = 0.2. Before that, if the color palette
 * is at y = 0, it is first moved to 0.2.
 */
using UnityEngine;

[System.Serializable]
public class SwitchEnginePalette : MonoBehaviour
{
	public GameObject colorPalette;
	public GameObject enginePalette;
	
	virtual public void OnMouseDown()
	{
		if (colorPalette.transform.position.y.ToString() == "0")
		{
			float yPositionValue = 0.2f;
			Vector3 position = colorPalette.transform.position;
			position.y = yPositionValue;
			colorPalette.transform.position = position;
		}
		
		// The invariant culture keeps the decimal point, so 0.2 formats as "0.2" in every locale.
		if (enginePalette.transform.position.y.ToString(System.Globalization.CultureInfo.InvariantCulture) == "0.2")
		{
			int yPositionValue = 0;
			Vector3 position = enginePalette.transform.position;
			position.y = yPositionValue;
			enginePalette.transform.position = position;
		}
		else
		{
			float yPositionValue = 0.2f;
			Vector3 position = enginePalette.transform.position;
			position.y = yPositionValue;
			enginePalette.transform.position = position;
		}
	}
}
