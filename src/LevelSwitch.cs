/*
 * Slides a level-select strip 800 units per step and tracks the centred level, from 1 to 5.
 * MoveLeft and MoveRight set a destination and a starting speed. Update moves the RectTransform
 * toward it, snaps it there, updates currentlevel and enables or disables the end buttons.
 * StartLevel loads the scene whose index equals currentlevel after 0.6 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSwitch : MonoBehaviour {

	public int currentlevel=1;
	public bool movingLeft,movingRight;


	RectTransform myTransform;

	float destinationX;

	public float speed;

	public Button leftButton,rightButton;


	// Use this for initialization
	void Start () {
	
		myTransform=GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {


		if(movingLeft)
		{
			Vector2 p=myTransform.anchoredPosition;
			p.x-=Time.deltaTime*speed;
			myTransform.anchoredPosition=p;
			// Slows by 5000 per second with a floor of 200: after 0.5 seconds the speed is 2000,
			// and from about 0.86 seconds it stays at 200.
			speed-=Time.deltaTime*5000;

			if(speed<200)
			{
				speed=200;
			}
			// Snapping to the exact destination keeps overshoot from adding up over steps.
			if(myTransform.anchoredPosition.x<=destinationX)
			{
				movingLeft=false;
				Vector2 x=myTransform.anchoredPosition;
				x.x=destinationX;
				myTransform.anchoredPosition=x;
				// Moving left brings in the next level, and the right button is disabled at level
				// 5.
				currentlevel++;
				leftButton.interactable=true;

				if(currentlevel==5)
					rightButton.interactable=false;

			}

		}


		if(movingRight)
		{
			Vector2 p=myTransform.anchoredPosition;
			p.x+=Time.deltaTime*speed;
			myTransform.anchoredPosition=p;
			speed-=Time.deltaTime*5000;

			if(speed<200)
			{
				speed=200;
			}
			
			if(myTransform.anchoredPosition.x>=destinationX)
			{
				movingRight=false;
				Vector2 x=myTransform.anchoredPosition;
				x.x=destinationX;
				myTransform.anchoredPosition=x;
				currentlevel--;

				rightButton.interactable=true;
				if(currentlevel==1)
					leftButton.interactable=false;

			}
			
		}
	}

	public void MoveLeft()
	{
		// Presses are ignored mid-slide, so the destination is not changed partway.
		if(movingLeft || movingRight)
			return;

		destinationX=myTransform.anchoredPosition.x-800;
		movingLeft=true;
		speed=4500;

	}
	public void MoveRight()
	{
		if(movingLeft || movingRight)
			return;

		destinationX=myTransform.anchoredPosition.x+800;
		movingRight=true;
		speed=4500;
	}

	public void StartLevel()
	{
		StartCoroutine(StartLevelAfter());
	}

	IEnumerator StartLevelAfter()
	{
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel(currentlevel);
	

	}
}
