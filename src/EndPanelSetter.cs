/*
 * Builds the end-of-match panel in two event-driven steps: GuiManager.OnEndGame opens it with the
 * finishing position, and RewardManager.OnGetReward fills the stars and reward rows. Finishing
 * also submits the player's rank to the Rank leaderboard, and the button returns to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndPanelSetter : MonoBehaviour
{
    #region Reference Variables
    [Header("UI References")]
    public GameObject popUp;
    public Text result;
    public Text posText;
    public Text posOrdinal;
    public List<Toggle> stars;
    public GameObject resourcePx;
    public GameObject resourceRank;
    public GameObject resourceCoins;
    public GameObject resourceHardCoins;
    public GameObject resourcePack;
    public Text pxText;
    public Text rankText;
    public Text coinsText;
    public Text hardCoinsText;
    public Text packText;
    public Image packIcon;

    public Button button;
    #endregion



    #region Monobehaviour
    void Start()
    {
        button.onClick.AddListener( ButtonAction );
    }

    void OnEnable()
    {
        GuiManager.OnEndGame += SetEndPanel;
        RewardManager.OnGetReward += SetRewards;
    }

    void OnDisable()
    {
        GuiManager.OnEndGame -= SetEndPanel;
        RewardManager.OnGetReward -= SetRewards;
    }
    #endregion



    #region EndPanel
    void SetEndPanel( int pos )
    {
        popUp.SetActive( true );

        // Positions 1 to 3 count as a win, and 4 or worse as a loss.
        result.text = ( pos <= 3 ) ? "YOU WIN" : "YOU LOSE";
        posText.text = pos.ToString();
        posOrdinal.text = GetOrdinal( pos );

        GameServicesManager.instance.SubmitScore( "Rank", GuiManager.rank );

        if( pos <= 3 )
        {
            // This is reported on every top-three finish, not only the first.
            GameServicesManager.instance.ReportAchievement( "FirstWin" );
        }
    }

    void SetRewards( RewardManager.RewardData rewardData )
    {
        SetStars( rewardData.gloryPoints );

        resourcePx.SetActive( ( rewardData.px > 0 ) );
        // Rank is tested for nonzero rather than positive, because it can drop; a loss of 5 shows
        // as -5 and a gain shows as +5.
        resourceRank.SetActive( ( rewardData.rank != 0 ) );
        resourceCoins.SetActive( ( rewardData.coins > 0 ) );
        resourceHardCoins.SetActive( ( rewardData.hardCoins > 0 ) );
        resourcePack.SetActive( ( rewardData.pack != null ) );

        // Values
        pxText.text = "+" + rewardData.px;
        rankText.text = ( rewardData.rank > 0 ) ? "+" + rewardData.rank : rewardData.rank.ToString();
        coinsText.text = "+" + rewardData.coins;
        hardCoinsText.text = "+" + rewardData.hardCoins;

        // The pack name and icon are written only when a pack exists; otherwise the row is hidden
        // above and keeps its old text.
        if( rewardData.pack != null )
        {
            packText.text = rewardData.pack.packName;
            packIcon.sprite = rewardData.pack.icon;
        }
    }


    void SetStars( int gloryPoints )
    {
        // Lights the first gloryPoints toggles: 2 points with 3 stars turns on stars 0 and 1 and
        // turns off star 2.
        for( int i = 0; i < stars.Count; i++ )
        {
            stars[ i ].isOn = ( gloryPoints > i );
        }
    }

    string GetOrdinal( int pos )
    {
        string sOrdinal = string.Empty;

        // Only 1, 2 and 3 get special suffixes; every other value, including 0, gets th.
        switch( pos )
        {
            case 1:
                sOrdinal = "st";
                break;

            case 2:
                sOrdinal = "nd";
                break;

            case 3:
                sOrdinal = "rd";
                break;

            default:
                sOrdinal = "th";
                break;
        }

        return sOrdinal;
    }

    void ButtonAction()
    {
        // Time.timeScale is global and survives a scene load, so normal speed is restored before
        // the menu loads.
        Time.timeScale = 1;
        SceneManager.LoadScene( "MainMenu" );
    }
    #endregion
}
