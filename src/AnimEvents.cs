/*
 * Sits on the Animator's object and passes each OnClimax side, given as an int and cast to Sides,
 * to the parent boxer's CheckHit.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour
{
   private BoxerController boxerController;

   private void Awake() 
   {
       boxerController = transform.parent.GetComponent<BoxerController>();
   }

   public void OnClimax(int side)
   {
       boxerController.CheckHit((BoxerController.Sides) side);
   }

}
