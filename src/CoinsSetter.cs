/*
 * Keeps the Text on the same object showing GuiManager.coins, drawing it on enable and again on
 * every OnChangeCoins while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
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
        GuiManager.OnChangeCoins += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }
    #endregion



    #region Local Methods
    void SetValue()
    {
        myText.text = GuiManager.coins.ToString();
    }
    #endregion
}
