using UnityEngine;

public class BGRotate : MonoBehaviour {
	private Transform myTransform;
	public Vector3 axis;
	
	void Start () 
	{
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// axis is in degrees per second.
		myTransform.Rotate(axis * Time.deltaTime);
	}
}
