/*
 * Shows the best score for a 1-based level. In scene 0 it is the stored high score; in a level
 * scene it is the higher of the running game score and the stored one.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreOffline : MonoBehaviour {

	public int level;

	public Text text;

	public SaveLoad saver;

	public Game game;

	// Use this for initialization
	void Start () {

	
		if(Application.loadedLevel==0)
			text.text=saver.HighScores[level-1].ToString();
		else
		{
			int score=game.score;
			if(score>saver.HighScores[level-1])
			{
				text.text=score.ToString();
			}
			else
				text.text=saver.HighScores[level-1].ToString();

		}

	
	}

	/// <summary>
	/// Game.EndGame calls this with the final score, e.g. 30 against a stored 25 shows 30.
	/// </summary>
	public void UpdateHighscore(int score)
	{
		if(score>saver.HighScores[level-1])
						{
							text.text=score.ToString();
						}
		else
			text.text=saver.HighScores[level-1].ToString();
	}
	
}
