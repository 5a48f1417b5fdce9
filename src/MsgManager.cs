/*
 * Static relay for on-screen messages: SendMsg passes the text to any OnShowMsg subscriber and
 * does nothing when none is listening.
 */
using UnityEngine;
using UnityEngine.UI;
 
public static class MsgManager{

	public delegate void EventHandlerS(string S);
	public static EventHandlerS OnShowMsg;

	public static void SendMsg(string S){
		if (OnShowMsg != null)
			OnShowMsg(S);
	}

}
