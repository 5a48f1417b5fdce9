/*
 * Exposes a static Show delegate that each enabled instance subscribes to. Calling it activates
 * the message object if it is not already active.
 */
using UnityEngine;

public class NoStaminaMsg : MonoBehaviour
{
    public GameObject msg;

    public delegate void Delegator();

    public static Delegator Show;


    private void OnEnable() 
    {
        Show += ShowStaminaMsg;    
    }

    private void OnDisable() 
    {
        Show -= ShowStaminaMsg;    
    }

    private void ShowStaminaMsg()
    {
        if(!msg.activeSelf)
        {
            msg.SetActive(true);
        }
    }
}
