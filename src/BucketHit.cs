/*
 * Reacts when a ball tagged "flummi" enters this bucket's trigger. It scores once per ball, starts
 * the next throw unless the ball already did, and shows a localized floating text with a sound. A
 * ball whose collided flag is false counts as a swish and also grants a life. Otherwise the plain
 * score path runs the end-game check. In scene 3 it switches the fan, and in scene 2 it tells
 * level2 which target was hit, chosen by index.
 */
using UnityEngine;
using SmartLocalization;

public class BucketHit : MonoBehaviour 
{
	public Level2 level2;
	private SoundManager soundManager;
	public Color ScoreColor;
	public Color SwishColor;
	private Game game;
	public TextMesh[] GameTexts;
	private Vector3 Rotate = new Vector3(0,180,0);
	private Animator anim;
	private LanguageManager langManager;
	public Transform TextTransform;
	public Fan fan;
	public int index;
	
	void Start()
	{
		game = GameObject.Find("Game").GetComponent<Game>();
		anim = GameTexts[0].GetComponent<Animator>();
		langManager = LanguageManager.Instance;
	    soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	
	void OnTriggerEnter(Collider col)
	{		
		if(col.gameObject.tag == "flummi")
		{			
			Flummi flummi = col.gameObject.GetComponent<Flummi>();
			
			// InBasket makes a second entry by the same ball return before scoring again.
			if(flummi.InBasket)
			{
				return;
			}
			
			flummi.InBasket = true;
			flummi.FadeOut();
			game.AddScore();
			
			if(!flummi.newThrowTriggered)
				flummi.throwScript.NewThrow();
			
			if(!flummi.collided)
			{
				InstantiateSwishText();
				game.AddLife();
				soundManager.PlaySound("SwishSound");
				 
				if(Application.loadedLevel == 2)
				{ 
					if(index == 1)					
						level2.Do("bucket");										
					else
						level2.Do("basket2");						
				}						
				
				if(Application.loadedLevel == 3)
					Level3();
			}
			else
			{
				InstantiateScoreText();
				soundManager.PlaySound("ScoreSound");
				game.throwScript.CheckEndGame();
				
				if(Application.loadedLevel == 3)
					Level3();
			
			
				if(Application.loadedLevel == 2)
				{ 
					if(index == 1)					
						level2.Do("bucket");										
					else
						level2.Do("basket2");						
				}						
			}
		}
	}
	
	void SetScoreText()
	{
		// Range excludes 37, so the keys run from Score1 to Score36.
		int zahl = Random.Range(1, 37);			
		string text = langManager.GetTextValue("Score" + zahl);	
		GameTexts[0].text = text;
		GameTexts[1].text = text;
	}
	
	void SetSwishText()
	{
		// This runs after game.AddLife, so lives reading zero here selects the "Saved" text
		// instead of a random Swish1 to Swish4 key.
		if(game.lives == 0)
		{
			string text = langManager.GetTextValue("Saved");	
			GameTexts[0].text = text;
			GameTexts[1].text = text;
		}
		else
		{		
			int zahl = Random.Range(1, 5);			
			string text = langManager.GetTextValue("Swish" + zahl);
			
			GameTexts[0].text = text;
			GameTexts[1].text = text;
		}
	}
	
	void InstantiateScoreText()
	{			
		SetScoreText();		
		GameTexts[0].color = ScoreColor;
		GameTexts[0].transform.position = TextTransform.position;		
		// LookAt aims the text's forward axis at the camera, and the 180 degree turn about Y then
		// reverses that facing.
		GameTexts[0].transform.LookAt(Camera.main.transform.position);
		GameTexts[0].transform.Rotate(Rotate);
		anim.Play("TextAnim", -1, 0f);		
	}
	
	void InstantiateSwishText()
	{
		SetSwishText();		
		GameTexts[0].color = SwishColor;	
		GameTexts[0].transform.position = TextTransform.position;		
		GameTexts[0].transform.LookAt(Camera.main.transform.position);
		GameTexts[0].transform.Rotate(Rotate);
		
		if(game.lives == 0)		
			anim.Play("savedAnim", -1, 0f);		
		else
			anim.Play("SwishAnim", -1, 0f);
	}
	
	void Level3()
	{
		fan.Change();				
	}
}
