/*
 * Shows the current stage's required rank with a leading plus sign; it is read once per enable and
 * not refreshed while active.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentStageRankSetter : MonoBehaviour
{
    #region Local Variables
    private Text myText;
    #endregion

    #region Monobehaviour
    void Awake()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        myText.text = "+" + StageManager.GetCurrentStage().rankRequired;
    }
    #endregion
}
