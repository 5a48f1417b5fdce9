/*
 * While enabled, credits the contents of an opened booster pack: coins, hard coins, and each
 * listed card's amount. Every enabled instance adds the same content, so the credit is applied
 * once per enabled instance.
 */
using UnityEngine;

public class ContentSetter : MonoBehaviour
{
    #region Monobehaviour
    void OnEnable()
    {
        BoosterPackInfo.OnOpenBoosterPack += SetContent;
    }

    void OnDisable()
    {
        BoosterPackInfo.OnOpenBoosterPack -= SetContent;
    }
    #endregion



    #region Events
    void SetContent( BoosterPackInfo.ContentInfo content )
    {
        GuiManager.coins += content.coins;
        GuiManager.hardCoins += content.hardCoins;

        foreach( BoosterPackInfo.CardSetup cardSetup in content.cards )
        {
            cardSetup.card.amount += cardSetup.amount;
        }
    }
    #endregion
}
