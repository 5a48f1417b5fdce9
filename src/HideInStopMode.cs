/*
 * Every frame shows the listed objects while a round runs and hides them while RoundManager.stop
 * is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideInStopMode : MonoBehaviour
{
    public List<GameObject> itemsToHide;

    private void Update() 
    {
        foreach(GameObject go in itemsToHide)
        {
            go.SetActive(!RoundManager.stop);    
        }    
    }
}
