/*
 * Moves an object back and forth along move. Each leg lasts Duration seconds and starts at speed,
 * which drops by one per second to a floor of 0.1.
 */
using UnityEngine;

public class DreamEffect2 : MonoBehaviour 
{
	private Transform myTransform;
	public Vector3 move;
	private Vector3 ResetPosition;
	public float speed;
	private float SpeedTemp;
	public bool left;
	private float time;
	public float Duration;
	
	void Start () 
	{
		myTransform = transform;
		SpeedTemp = speed;
		ResetPosition = myTransform.position;
	}
	
	void Update () 
	{
		time += Time.deltaTime;
		
		if(left)
		{
			myTransform.Translate(move * Time.deltaTime * SpeedTemp);
			SpeedTemp -= Time.deltaTime;
			
			if(SpeedTemp < 0.1f)
			{
				SpeedTemp = 0.1f;
			}
			
			// The switch is timed, not based on position, so the return leg only mirrors this one
			// while frame times stay similar.
			if(time > Duration)
			{
				time = 0;
				left = false;
				SpeedTemp = speed;
			}
		}
		else
		{			
			myTransform.Translate(-move * Time.deltaTime * SpeedTemp);
			SpeedTemp -= Time.deltaTime;
			
			if(SpeedTemp < 0.1f)
			{
				SpeedTemp = 0.1f;
			}
			
			if(time > Duration)			
			{
				SpeedTemp = speed;
				time = 0;
				left = true;
			}
		}
	}
}
