/*
 * Pulses an object's scale between its starting size and that size minus Thresh. Speed eases down
 * within each phase, and the rotation wobbles by a sine of time.
 */
using UnityEngine;

public class DreamEffect : MonoBehaviour 
{
	public float speed;
	public Vector3 Thresh;
	private float SpeedTemp;
	private Transform myTransform;
	private Vector3 scale;
	private Vector3 SmallerScale;
	public bool grow;
	public Vector3 axis;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		scale = myTransform.localScale;
		SmallerScale = scale - Thresh;
		SpeedTemp = speed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(grow)
		{
			myTransform.localScale += Vector3.one * Time.deltaTime * SpeedTemp;
			// Growth slows by a third of elapsed time and shrinking by twice it, with 0.1 as the
			// floor so scaling keeps moving.
			SpeedTemp -= Time.deltaTime/3;
			
			if(SpeedTemp <= 0.1f)
			{
				SpeedTemp = 0.1f;
			}
			
			if(myTransform.localScale.x >scale.x)
			{
				grow = false;
				myTransform.localScale = scale;
				SpeedTemp = speed;
				return;
			}			
		}
		else
		{
			myTransform.localScale -= Vector3.one * Time.deltaTime * SpeedTemp;
			SpeedTemp -= Time.deltaTime*2;
			
			if(SpeedTemp <= 0.1f)
			{
				SpeedTemp = 0.1f;
			}
			
			if(myTransform.localScale.x < SmallerScale.x)
			{
				grow = true;
				myTransform.localScale = SmallerScale;
				SpeedTemp = speed;
				return;
			}
		}
		
		// Frames that switch phase return early and skip this rotation.
		myTransform.Rotate(axis * Mathf.Sin(Time.time));
	}
}
