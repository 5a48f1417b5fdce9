/*
 * Inspector trigger: ticking getPoints adds gloryPoints once to the glory manager's total and
 * clears the flag.
 */
using UnityEngine;

public class HackGetGloryPoints : MonoBehaviour
{
    public int gloryPoints;
    public bool getPoints;

    void Update()
    {
        if (getPoints)
        {
            getPoints = false;
            GloryRewardManager.instance.gloryPoints += gloryPoints;
        }
    }
}
