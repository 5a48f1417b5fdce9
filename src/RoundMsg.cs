/*
 * While enabled, writes each round message sent through RoundManager into the text and activates
 * the text's object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundMsg : MonoBehaviour
{
    public Text roundDisplay;

    private void OnEnable() 
    {
        RoundManager.OnGetRoundMsg += ShowMsg;
    }

    private void OnDisable() 
    {
        RoundManager.OnGetRoundMsg -= ShowMsg;    
    }

    private void ShowMsg(string msg)
    {
        roundDisplay.text = msg;
        roundDisplay.gameObject.SetActive(true);
    }
}
