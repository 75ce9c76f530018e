/*
 * Drives a physics body at constant forward speed while it turns at a fixed angular velocity. Each
 * physics step it spins every wheel by WheelAxis and keeps Basket at a fixed offset from the body.
 */
using UnityEngine;

public class Mecha : MonoBehaviour {

	public Transform Basket;

	public float speed;
	public float turnSpeed;
	public Vector3 axis;

	public Transform[] Wheels;
	public Vector3 WheelAxis;

	Rigidbody rigid;
	Transform myTransform;

	Vector3 basketPos=new Vector3(-0.3999997f,-4f,-1.399991f);

	// Use this for initialization
	void Start () {
		myTransform=transform;
		rigid=rigidbody;
	}
	
	void FixedUpdate() {
		Forward ();
		Basket.position=myTransform.position+basketPos;
	}

	void Forward()
	{

		foreach(Transform t in Wheels)
		{
			t.Rotate (WheelAxis);
		}

		Turn ();

		// Velocity is set directly every step, so collisions do not change the speed for longer
		// than one step.
		rigid.velocity=myTransform.forward*speed;
	}

	void Turn()
	{

		rigid.angularVelocity=turnSpeed*axis;
	}
}
