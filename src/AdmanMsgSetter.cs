/*
 * Shows each status string sent through Adman.OnSendMsg in the Text component on this object,
 * cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmanMsgSetter : MonoBehaviour
{
    private Text msg;

    private void OnEnable()
    {
        Adman.OnSendMsg += PrintMsg;        
    }
    private void OnDisable()
    {
        Adman.OnSendMsg -= PrintMsg;
    }

    private void Awake()
    {
        msg = gameObject.GetComponent<Text>();
    }

    private void PrintMsg(string text)
    {
        msg.text = text;
    }
}
