/*
 * Slides a panel by playing the PanelDown animation at half speed. It plays forward when going
 * from ON to OFF and backward from the end when going from OFF to ON. state records the panel's
 * current side, which decides the direction of the next Animate call. In level scenes (index above
 * 0), a panel that is OFF at start is deactivated at once, and a panel that goes OFF is
 * deactivated after 0.6 seconds; in scene 0 it stays active.
 */
using UnityEngine;
using System.Collections;

public class PanelMove : MonoBehaviour {


	public enum PanelStates {ON,OFF};
	
	public PanelStates state;
	
	// Use this for initialization
	void Start () {

		if(state==PanelStates.OFF)
		{
			// When OFF at start, the panel is held on the last frame with speed 0, which is the
			// OFF pose.
			animation["PanelDown"].time=animation["PanelDown"].length;
			animation["PanelDown"].speed=0;
			animation.Play();
			if(Application.loadedLevel>0)
			{
				gameObject.SetActive(false);

			}
			return;

		}

			animation["PanelDown"].speed=0.5f;

	}
	
	public void Animate ()
	{
		if(state==PanelStates.ON)
		{
			animation["PanelDown"].speed=0.5f;
			animation.Play();
			state=PanelStates.OFF;
			if(Application.loadedLevel>0)
			{
				StartCoroutine("SwitchMenusOnAfter");
				// The 0.6-second wait roughly matches the slide before the panel is deactivated.
				StartCoroutine("DeactivateAfter");

			}
			
			return;
		}
		
		if(state==PanelStates.OFF)
		{
			// Playing backward from the end brings the panel back to ON.
			animation["PanelDown"].speed=-0.5f;
			animation["PanelDown"].time=animation["PanelDown"].length;
			animation.Play();
			state=PanelStates.ON;
			if(Application.loadedLevel>0)
			{
				StartCoroutine("SwitchMenusOnAfter");
				StartCoroutine("SwitchMenusOffAfter");
			}
			
			return;
		}
		
		
		
	}
	
	IEnumerator DeactivateAfter()
	{
		yield return new WaitForSeconds(0.6f);
		if(Application.loadedLevel>0)
		{
			
			
			gameObject.SetActive(false);
		}
	
	}

	IEnumerator SwitchMenusOffAfter()
	{
		yield return new WaitForSeconds(0.6f);
		if(Application.loadedLevel>0 && gameObject.activeSelf)
		{



		}		

	}


	IEnumerator SwitchMenusOffAfterOne()
	{
		yield return new WaitForSeconds(0.6f);
	}
	
	IEnumerator SwitchMenusOnAfter()
	{
		
		
		yield return new WaitForSeconds(0.01f);
		

	}
	
	public void MenuStuff()
	{

		StartCoroutine("SwitchMenusOffAfterOne");
	
	}
	
}
