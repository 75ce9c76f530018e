/*
 * Treats the Escape key as a back button across the menu panels. It quits from the quit prompt,
 * opens the quit prompt from the main panel, and returns to the main panel from options or level
 * choice. Every branch needs Util.MenuMoving to be false, and MenuMoveOffAfter sets it back to
 * false 0.7 seconds after a switch starts.
 */
using UnityEngine;
using System.Collections;

public class BackButtonMain : MonoBehaviour 
{
	public Menu OptionsPanel;
	public Menu LevelChoosePanel;
    public Menu MainPanel;	
	public Menu YesNoQuit;
	public SaveLoad saver;
	public SoundManager soundManager;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		BackKey();		
	}
	
	void BackKey()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{						
			// The else-if chain means at most one panel state acts per key press, checked in this
			// order.
			if(YesNoQuit.gameObject.activeSelf && !Util.MenuMoving)
			{				
				Application.Quit();
			}						
			else if(MainPanel.gameObject.activeSelf && !Util.MenuMoving)
			{
				saver.SetMenuActive(YesNoQuit.gameObject);

				soundManager.PlaySound("ClickSound");			
				YesNoQuit.TurnOn();
            	MainPanel.TurnOff();
				StartCoroutine(MenuMoveOffAfter());
			}
			else if(!MainPanel.gameObject.activeSelf && OptionsPanel.gameObject.activeSelf && !Util.MenuMoving && !LevelChoosePanel.gameObject.activeSelf)
			{					
				saver.SetMenuActive(MainPanel.gameObject);
				
				soundManager.PlaySound("ClickSound");			
				MainPanel.TurnOn();
            	OptionsPanel.TurnOff();
				StartCoroutine(MenuMoveOffAfter());
				
				// Returning from options is the only branch that saves.
				saver.Save();
			}
			else if(!MainPanel.gameObject.activeSelf && !OptionsPanel.gameObject.activeSelf && !Util.MenuMoving && LevelChoosePanel.gameObject.activeSelf)
			{					
				saver.SetMenuActive(MainPanel.gameObject);
				
				soundManager.PlaySound("ClickSound");			
				MainPanel.TurnOn();
            	LevelChoosePanel.TurnOff();
				StartCoroutine(MenuMoveOffAfter());				
			}			
		}	
	}
	
	IEnumerator MenuMoveOffAfter()
	{
		yield return new WaitForSeconds(0.7f);
		Util.MenuMoving = false;
	}
}
