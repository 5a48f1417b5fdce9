/*
 * Cycles crowd frames forever: a coroutine started in Start shows each object in frames in turn
 * for time seconds, then hides it before showing the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudienceAnim : MonoBehaviour
{
    public List<GameObject> frames;

    public float time = 0.65f;

    private IEnumerator ChangeAnim()
    {
        while(true)
        {
            for (int i = 0; i < frames.Count; i++)
            {   
                frames[i].SetActive(true);
                yield return new WaitForSeconds(time);
                frames[i].SetActive(false);
            }
        }
    }


    private void Start() 
    {
        StartCoroutine(ChangeAnim());
    }

}
