/*
 * While enabled, it slows timeScale almost to zero and hides the input panel; disabling restores
 * both.
 */
using UnityEngine;

public class PauseSetter : MonoBehaviour
{
    public GameObject inputsPanel;
    
    private void OnEnable() 
    {
        Time.timeScale = 0.0001f;
        inputsPanel.SetActive(false);
    }

    private void OnDisable() 
    {
        inputsPanel.SetActive(true);
        Time.timeScale = 1f;    
    }
}
