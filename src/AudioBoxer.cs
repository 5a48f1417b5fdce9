/*
 * Holds a boxer's sound clips and plays them on the attached AudioSource one at a time, so
 * PlayClip cuts off whatever was playing.
 */
using UnityEngine;

public class AudioBoxer : MonoBehaviour
{
    private AudioSource source;

    [Header("Clips")]
    public AudioClip hit;
    public AudioClip miss;
    public AudioClip block;
    public AudioClip hurt;
    public AudioClip die;

   private void Awake() 
   {
       source = GetComponent<AudioSource>();
   }

   public void PlayClip(AudioClip clip)
   {
       source.clip = clip;
       source.Play();
   }
}
