/*
 * Shows and hides a sliding panel by playing PanelAnim in reverse to show it and forward to hide
 * it. Both calls do nothing while the shared Util.MenuMoving flag is set. TurnOn sets the flag 0.1
 * seconds after starting. TurnOff's coroutine clears it and deactivates the panel after 0.7
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {
	
	public bool OnAtStart=false;

	public Animation panelAnim;
	
	// Use this for initialization
	void Start () {
	
		if(!OnAtStart)
		{

			// A menu that is off at start is parked on the animation's last frame, the hidden
			// pose, with speed 0 before it is deactivated.
			panelAnim["PanelAnim"].time=panelAnim["PanelAnim"].length;
			panelAnim["PanelAnim"].speed=0;
			gameObject.SetActive(false);
			
			return ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TurnOn()
	{

		if(Util.MenuMoving)
			return;

		// Playing backward from the end slides the panel in.
		animation["PanelAnim"].speed=-1;
		animation["PanelAnim"].time=animation["PanelAnim"].length;
		animation.Play();
		StartCoroutine(setMenuMoveTrueAfter());

	}
	
	
	public void TurnOff()
	{
		if(Util.MenuMoving)
			return;

		animation["PanelAnim"].speed=1;
		animation.Play();
		StartCoroutine(setOffAfter());
		
	}
	
	IEnumerator setOffAfter()
	{
		yield return new WaitForSeconds(0.7f);
		
		Util.MenuMoving=false;
		gameObject.SetActive(false);
	}

	IEnumerator setMenuMoveTrueAfter()
	{
		
		yield return new WaitForSeconds(0.1f);
		Util.MenuMoving=true;
	}

}
