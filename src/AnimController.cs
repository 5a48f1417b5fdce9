/*
 * Drives the boxer's Animator from its BoxerController. Each frame it copies the movement axes and
 * guard flag into animator parameters, and it turns punch, dodge and punched events into triggers
 * named by the event's id. The boxer reference is taken in Awake, before OnEnable subscribes, and
 * the Animator is looked up among the children only in Start.
 */
using UnityEngine;

public class AnimController : MonoBehaviour
{
    private Animator anim;

    private BoxerController boxerController;

    void OnEnable()
    {
        boxerController.OnPunch += DoPunch;
        boxerController.OnDodge += DoDodge;
        boxerController.OnPunched += DoPunched;
    }

    private void OnDisable() 
    {
        boxerController.OnPunch -= DoPunch;
        boxerController.OnDodge -= DoDodge;
        boxerController.OnPunched -= DoPunched;
    }

    private void Awake() 
    {
        boxerController = GetComponent<BoxerController>();
    }

    private void Start() 
    {
        anim = transform.GetComponentInChildren<Animator>();
        // AnimEvents forwards OnClimax from the Animator's object to the boxer's CheckHit, so one
        // is added there if none exists.
        if(anim.GetComponent<AnimEvents>() == null)
        {
            anim.gameObject.AddComponent<AnimEvents>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(boxerController.currentLife <= 0) return;
        anim.SetFloat("v", boxerController.v);
        anim.SetFloat("h", boxerController.h);
        anim.SetBool("Guard", boxerController.guard);
        anim.SetLayerWeight(1, (boxerController.guard || anim.GetCurrentAnimatorStateInfo(0).IsTag("Guard") ? 1 : 0));
    }

    private void DoPunch(string id)
    {
        if(boxerController.guard) return;
        if(boxerController.currentLife <= 0) return;
        anim.SetTrigger(id);
    }

    private void DoDodge(string id)
    {
        if(boxerController.currentLife <= 0) return;
        anim.SetTrigger(id);
    }

    private void DoPunched(string id)
    {
        // Once life reaches zero, every trigger is ignored except KnockOut.
        if(boxerController.currentLife <= 0 && id != "KnockOut") return;
        anim.SetTrigger(id);
    }
}
