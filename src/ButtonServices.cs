/*
 * UI button handlers that forward to the shared GameServicesManager singleton. One button toggles
 * sign-in; others open the achievement and leaderboard screens or a store page. Update shows the
 * two service buttons only while game services report initialized.
 */
using UnityEngine;

public class ButtonServices : MonoBehaviour {

    public GameObject achievementsButtton;
    public GameObject leaderboardsButton;

    /// <summary>
    /// The action depends on GameServicesManager.isConnected, so a pending or failed login still
    /// counts as logged out and the next press tries Login again.
    /// </summary>
    public void ButtonLogInOut(){
        if(!GameServicesManager.isConnected){
            GameServicesManager.instance.Login();
        }else{
            GameServicesManager.instance.Logout();
        }
    }

    public void ButtonShowAchievements() {
        GameServicesManager.instance.ShowAchievements();
    }

    public void ButtonShowLeaderboards() {
        GameServicesManager.instance.ShowLeaderboards();
    }

    public void ButtonMoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");
        // The achievement is unlocked only if services are initialized and the player is connected
        // at that moment.
        GameServicesManager.instance.ReportAchievement("Kraken");
    }

    void Update() {
        // Checked every frame so the buttons appear as soon as initialization finishes.
        achievementsButtton.SetActive(GameServicesManager.instance.IsInitialized());
        leaderboardsButton.SetActive(GameServicesManager.instance.IsInitialized());
    }

}
