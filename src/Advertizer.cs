/*
 * Initializes the ad service once on wake and shows an ad that pauses the game, either on a random
 * roll or every time, but never in scene 0.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Advertizer: MonoBehaviour {	

	public bool TestMode;
	public string AppID;
	
	void Awake()
	{
		if(Advertisement.isSupported)
		{
			if(!Advertisement.isInitialized)
			{
				Advertisement.allowPrecache = true;
				Advertisement.Initialize(AppID, TestMode);
			}	
		}
	}
	
	public void ShowAd()
	{			
		if(Application.loadedLevel > 0)
		{
			int zahl = Random.Range(0, 100);
			
			// Range excludes 100, so zahl runs 0 to 99 and 75 to 99 pass: about one call in four
			// shows an ad.
			if(zahl > 74)
			{
				ShowOptions show = new ShowOptions();
				show.pause = true;					
				show.resultCallback = result => 
				{
				};
				Advertisement.Show(null,show);
			}
		}		
	}		
	
	public void ShowAdAlways()
	{		
		if(Application.loadedLevel > 0)
		{			
			ShowOptions show = new ShowOptions();
			show.pause = true;					
			show.resultCallback = result => 
			{
			};				
			Advertisement.Show(null,show);
		}		
	}
}
