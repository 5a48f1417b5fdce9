/*
 * Shows the pop-up on every times-th enable, counted across all instances through the static
 * counter, unless topsecret is saved as true.
 */
using UnityEngine;

public class OpenPurchasePopUp : MonoBehaviour
{
	static int count = 0;

	public GameObject popUp;
	public int times = 3;

	void OnEnable()
	{
		if(SerializationManager.ReadFileBool("topsecret", false))return;

		count ++;

		if(count >= times)
		{
			popUp.SetActive(true);
			count = 0;
		}
	
	}
    
}
