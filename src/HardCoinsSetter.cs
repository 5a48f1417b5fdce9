/*
 * Keeps the Text on the same object showing GuiManager.hardCoins, drawing it on enable and again
 * on every OnChangeHardCoins while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardCoinsSetter : MonoBehaviour
{
    #region Local Variables
    private Text myText;
    #endregion

    #region Monobehaviour
    void Awake()
    {
        // Awake runs before OnEnable, so the text is cached before the first SetValue.
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        SetValue();
        GuiManager.OnChangeHardCoins += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeHardCoins -= SetValue;
    }
    #endregion



    #region Local Methods
    void SetValue()
    {
        myText.text = GuiManager.hardCoins.ToString();
    }
    #endregion
}
