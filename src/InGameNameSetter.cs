/*
 * Each time the label is enabled, it shows the CPU's or the selected boxer's name in upper case,
 * depending on isCPU.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameNameSetter : MonoBehaviour
{
    private Text myText;
    public bool isCPU;

    private void Awake() 
    {
        myText = GetComponent<Text>();    
    }

    private void OnEnable() 
    {
        myText.text = isCPU ? GuiManager.currentCPU.itemName.ToUpper() : GuiManager.GetSelectedBoxer().itemName.ToUpper();    
    }
}
