/*
 * Deactivates its own GameObject on enable when the saved topsecret flag is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideBrunoButton : MonoBehaviour
{	
	
	void OnEnable()
	{		
		if(SerializationManager.ReadFileBool("topsecret", false)){
			gameObject.SetActive(false);
		}



    }
	
}
