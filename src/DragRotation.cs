/*
 * Spins the object about its Y axis each frame. The spin pauses from press to release, and during
 * a drag, horizontal mouse movement turns the object by a fixed step per frame.
 */
using UnityEngine;
using ControlFreak2;

public class DragRotation : MonoBehaviour {

	private Vector3 mouseLastPos;
	private Camera cam;
	
	public float speed = 10;
	public float speedDrag = 150;
	private bool rotating = true;
	
	void Awake(){
		
		cam = GetComponentInParent<Camera>();
		
	}
	
	void Update () {

		if( rotating )
			transform.Rotate(new Vector3(0, transform.position.y * -1.01f * Time.deltaTime * speed, 0));

	}

	public void OnDown(){

		mouseLastPos = CF2Input.mousePosition;
		rotating = false;
	}

	public void OnDrag(){
		
		// Only the sign of the horizontal move is used. A move to the right gives a negative
		// factor; a move to the left, or no move, gives a positive one, whatever the distance.
		float dir = CF2Input.mousePosition.x - mouseLastPos.x > 0 ? -1.01f : 1.01f;
		transform.Rotate(new Vector3(0, transform.position.y * (dir * Time.deltaTime * speedDrag), 0));
		mouseLastPos = CF2Input.mousePosition;
	}

	public void OnUp(){

		rotating = true;
	}

}
