/*
 * Sets the player's name at startup. A signed-in game services user name replaces it, and if it is
 * still the default New Player, a pop-up asks for one. Both buttons store the typed text and
 * ignore empty input.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class FieldNamesSetter : MonoBehaviour 
{
    #region Reference Variables
    [Header("UI References")]
    public GameObject popUp;
    public InputField nameInput;
    public Button button;
    public Button buttonPanel;
    #endregion



    #region Monobehaviour
	void Start () 
    {
        button.onClick.AddListener( SetValues );
        buttonPanel.onClick.AddListener( SetValues );

        SetServiceName();

        // This check runs after SetServiceName, so a signed-in user sees the prompt only if the
        // service name is New Player.
        if( PlayerManager.playerName == "New Player" )
            popUp.SetActive( true ); 
	}
    #endregion
    


    #region Local Methods
    void SetServiceName()
    {
        if( GameServices.LocalUser != null )
            PlayerManager.playerName = GameServices.LocalUser.userName;
    }

    void SetValues()
    {
        if( nameInput.text != string.Empty )
            PlayerManager.playerName = nameInput.text;
    }
    #endregion
}
