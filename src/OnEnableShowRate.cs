/*
 * Opens the rating prompt after a number of enables; count and showed are static, so all instances
 * share one counter and stop once any of them has shown the prompt.
 */
using UnityEngine;

public class OnEnableShowRate : MonoBehaviour {

    public int waitTimes = 1;
    static int count = 0;
    static bool showed = false;

    void OnEnable () {
        if(showed)
            return;

        Invoke("ShowRate",0.5f);
	}

    void ShowRate(){
        // With waitTimes 1, the first call only raises count to 1 and the second shows the prompt.
        if(count >= waitTimes){
            RateMeManager.instance.ShowRate();
            showed = true;
        }
        count++;
            
    }

}
