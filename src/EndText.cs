/*
 * Fills in the end-of-round screen once. It shows localized highscore messages and a score that
 * counts up from zero. For a new highscore it also makes a delayed save, and uploads the score
 * when a Facebook login and user id are present. The inited flag makes repeated Init calls do
 * nothing.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class EndText : MonoBehaviour
{
	private LanguageManager langManager;
	private Game game;
	public UnityEngine.UI.Text highScoreText;
	public UnityEngine.UI.Text newHighscore;
	public UnityEngine.UI.Text ScoreShow;
	private HighScore highscore;
	private bool inited;

	public void Init()
	{
		if(inited)
		{
			return;
		}
		
		// Get the LanguageManager so we can use it
		langManager = LanguageManager.Instance;
		game = GameObject.Find("Game").GetComponent<Game>();
		highscore = GameObject.Find("HighScore").GetComponent<HighScore>();
		
		SetText();				
		StartCoroutine(ScoreRise());
		
		//if new highscore to save
		if(game.newHighscore)
		{
			SaveHighscore();
		}
		
		inited = true;
	}
	
	IEnumerator ScoreRise()
	{
		yield return new WaitForSeconds(0.7f);
		
		int scoreTemp = 0;
		// This spreads the count over about 1.5 seconds: a score of 30 gives 0.05 seconds per
		// step.
		float intervall = 1.5f/game.score;
		
		while(scoreTemp < game.score)
		{
			scoreTemp++;
			ScoreShow.text = scoreTemp.ToString();
			yield return new WaitForSeconds(intervall);
		}		
	}
	
	
	void SaveHighscore()
	{
		StartCoroutine(SaveHighScoreAfter());		
	}
	
	IEnumerator SaveHighScoreAfter()
	{	
		yield return new WaitForSeconds(1f);		
		// HighScores is indexed by scene index minus one, so scene 1 writes slot 0.
		game.saver.HighScores[Application.loadedLevel-1] = game.score;		
		game.saver.newHighscore = true;
		game.saver.Save();		
		game.saved = true;
		
		if(FB.IsLoggedIn && !string.IsNullOrEmpty(UtilFacebook.id))
		{
			StartCoroutine(highscore.UploadScore(UtilFacebook.id, Application.loadedLevel.ToString(), game.score.ToString()));
			// newHighscore stays true when no upload is started.
			game.saver.newHighscore = false;
		}
	}
	
		
	void SetText()
	{		
		if(game.newHighscore)
		{			
			// The keys run from newHighscore1 to newHighscore9, and the other branch picks from
			// NoHighscore1 to NoHighscore8.
			int zahl  = Random.Range(1, 10);						
			highScoreText.text = langManager.GetTextValue("newHighscore"+zahl);
			newHighscore.text = langManager.GetTextValue("newHighscore");
		}
		
		if(!game.newHighscore)
		{
			int zahl  =Random.Range(1, 9);						
			newHighscore.text = string.Empty;
			highScoreText.text = langManager.GetTextValue("NoHighscore"+zahl);
		}
	}
}
