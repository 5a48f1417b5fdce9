/*
 * While enabled, listens to MsgManager and shows each message by writing it into msg and
 * activating MsgPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgSetter : MonoBehaviour {

    public GameObject MsgPanel;
    public Text msg;

	void OnEnable () {
        MsgManager.OnShowMsg += ShowMsg;
	}

	void OnDisable () {
        MsgManager.OnShowMsg -= ShowMsg;
    }

    void ShowMsg(string text){
        msg.text = text;
        MsgPanel.SetActive(true);
    }

}
