/*
 * Raises inspector-assigned UnityEvents when this object's collider is hit or a trigger is
 * entered, optionally limited to other objects carrying tagFilter.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollisionEvent : MonoBehaviour {

    public string tagFilter;

    [System.Serializable]
    public class EventHandler : UnityEvent
    {}

    public EventHandler OnCollisionEnterThis;
    public EventHandler OnTriggerEnterThis;

    void OnCollisionEnter(Collision collision) {

        // An empty filter accepts every object; otherwise the tag must match exactly.
        if (tagFilter == string.Empty) {
            OnCollisionEnterThis.Invoke();
            return;
        }
            
        // Compares against the tag of the transform of the object that was hit.
        if (tagFilter == collision.transform.tag) {
            OnCollisionEnterThis.Invoke();
        }
    }

    void OnTriggerEnter(Collider other) {
        if(tagFilter == string.Empty){
            OnTriggerEnterThis.Invoke();
            return;
        }
            
        if(tagFilter == other.tag){
            OnTriggerEnterThis.Invoke();
        }
    }
}
