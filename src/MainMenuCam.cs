/*
 * Sways the camera by rotating at rot per second one way for 4 seconds, then the other way. Each
 * time a left phase ends, the camera is reset to its starting angles so drift does not build up.
 */
using UnityEngine;

public class MainMenuCam : MonoBehaviour {

	Transform myTransform;

	public Vector3 rot;

	public bool left;

	public float time=0f;

	Vector3 resetEuler;

	// Use this for initialization
	void Start () {
		myTransform=transform;
		resetEuler=transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(left)
		{
			myTransform.Rotate(rot*Time.deltaTime);

		}
		else
		{
			myTransform.Rotate(-rot*Time.deltaTime);
		}

		time+=Time.deltaTime;
		if(time>=4)
		{
			time=0;
			if(left)
					myTransform.eulerAngles=resetEuler;
				left=!left;

			
		}


	}
}
