/*
 * Plays round and fight announcements through static delegates, so other code can call PlayRound
 * or PlayFight without a reference. Each enabled instance subscribes and plays the matching clip
 * on its AudioSource.
 */
using UnityEngine;

public class AudioRounds : MonoBehaviour
{
    private AudioSource source;

    public static Delegator PlayFight;
    public static DelegatorInt PlayRound;

    [Header("Clips")]
    public AudioClip fight;
    public AudioClip round1;
    public AudioClip round2;
    public AudioClip round3;

   private void Awake() 
   {
       source = GetComponent<AudioSource>();
   }

   private void OnEnable() 
   {
       PlayRound += Round;
       PlayFight += Fight;
   }

   private void OnDisable() 
   {
       PlayRound -= Round;
       PlayFight -= Fight;
   }

   void Round(int currentRound)
   {
       // A round outside 1 to 3 leaves the previous clip assigned, so Play repeats it.
       switch(currentRound)
       {
           case 1:
            source.clip = round1;
            break;
           case 2:
            source.clip = round2;
            break;
           case 3:
            source.clip = round3;
            break;
       }

       source.Play();
   }

   void Fight()
   {
       source.clip = fight;
       source.Play();
   }

   public delegate void Delegator();
   public delegate void DelegatorInt(int n);
}
