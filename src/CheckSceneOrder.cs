/*
 * Loads build scene 0 whenever another scene opens before SentencesReader has an instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckSceneOrder : MonoBehaviour
{
    private void Awake() 
    {
        if(SceneManager.GetActiveScene().buildIndex != 0 && SentencesReader.instance == null)
        {
            SceneManager.LoadScene(0);
        }
    }
}
