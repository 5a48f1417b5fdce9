/*
 * Button that refills the player's energy by spending one stored refill. The refill count lives in
 * saved data and defaults to 1. The label and the button's opacity show that count, and the
 * description is shown once, the first time the saved flag is found unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergySetter : MonoBehaviour
{
    [Header("References")]
    public Text amountLab;
    public GameObject description;
    public BoxerController player;

    public static int energyAmount 
    {
        // Every read and write goes to storage, so the decrement in RefillEnergy reads the value
        // and then saves it.
        get { return SerializationManager.ReadFileInt("energyAmount", 1); }
        set { SerializationManager.SaveFile("energyAmount", value);  }
    } 

    private void Awake() 
    {
        gameObject.GetComponent<Button>().onClick.AddListener(RefillEnergy);    
    }

    private void OnEnable() 
    {
        SetSkin();
    }

    private void RefillEnergy()
    {
        if(energyAmount <= 0) return;
        energyAmount --;        
        player.currentEnergy = player.energy;
        SetSkin();
    }

    private void SetSkin()
    {
        amountLab.text = energyAmount.ToString();

        if(SerializationManager.ReadFileBool("StaminaFirstTime", false) == false)
        {
            SerializationManager.SaveFile("StaminaFirstTime", true);
            description.SetActive(true);  
        }

        // Alpha 90 of 255 dims the button when no refills remain.
        if(energyAmount <= 0)
        {
            gameObject.GetComponent<Image>().color = new Color32(255,255,255,90);
        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color32(255,255,255,255);
        }
    }
}
