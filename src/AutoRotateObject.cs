/*
 * Plays the idle1 animation on loop and spins the object about its up axis. Each click stops or
 * restarts the spin, and every restart reverses the direction.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour {



	private bool rotating=false;
	public int dir=1;
	
	void Start () {

		animation.GetClip("idle1").wrapMode=WrapMode.Loop;
		animation.Play("idle1");
		// The field starts at 50, so each instance spins at between 40 and 60 degrees per second.
		speed+=Random.Range(-10f,10f);
		rotating=true;
	}
	
	float speed=50;
	// Spin the object on update
	void Update () {

	
		if (rotating)
			transform.Rotate (Vector3.up * speed * Time.deltaTime * dir);

	}

	void OnMouseDown()
	  { 
        	rotating = !rotating;
	if(rotating)
			{
			
				// dir flips only when spinning resumes, so a stop followed by a restart turns the
				// other way, e.g. 1 becomes -1.
				dir=(dir<0)?1:-1;

			
			}
 
	}
}
