/*
 * Runs one level session: it keeps lives and score in the UI texts, routes the Escape key through
 * the pause, options and yes/no menus, and shows the end menu when the game ends. Menu changes go
 * through the shared Util.MenuMoving and Util.Pause flags, and coroutines clear these after 0.7
 * seconds to match the panel slide. At game end the score is checked against the SaveLoad high
 * score for the level, which can start fireworks and update the Facebook and offline score
 * displays. Restart and main-menu loads wait until a pending new high score has been saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Game : MonoBehaviour {

	public int lives;
	public int score;
	public int swish;

	public Text LifeText;
	public Text ScoreText;

	public Menu endMenu;

	public HighScoreOffline HsOffline;

	public SaveLoad saver;

	SoundManager soundManager;

	public Throw throwScript;

	Animator LifeAnim;
	Animator ScoreAnim;

	public bool newHighscore=false;

	public HSPanel hsPanel;

	public ParticleEmitter FireWorks;

	public Menu EndMenu,PauseMenu,OptionsMenu,YesNoMenu;

	public bool saved=false;

	public Level5 lvl5;

	bool adshown=false;


	// Use this for initialization
	void Start ()
	{
		Util.MenuMoving=false;
		LifeText.text=lives.ToString();
		saver=GameObject.Find("Saver").GetComponent<SaveLoad>();
		soundManager=GameObject.Find("SoundManager").GetComponent<SoundManager>();
		throwScript=GameObject.Find ("Main Camera").GetComponent<Throw>();
		LifeAnim=LifeText.GetComponent<Animator>();
		ScoreAnim=ScoreText.GetComponent<Animator>();
		newHighscore=false;
		Util.Pause=false;

		// The first run only creates the key at 0, so the stored count is one less than the number
		// of level starts.
		if(!PlayerPrefs.HasKey("timesplayed"))
		{
			PlayerPrefs.SetInt("timesplayed",0);
		}
		else
		{
			PlayerPrefs.SetInt("timesplayed",PlayerPrefs.GetInt("timesplayed")+1);
		}

		PlayerPrefs.Save();

	}

	void Update()
	{
		BackKey ();
	}

	public void BackKey()
	{
		// Escape is ignored while the end menu is showing.
		if(!endMenu.gameObject.activeSelf)
		{
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			// Opens the pause menu only when no menu is open or sliding. MenuMoveOffAfter releases
			// MenuMoving 0.7 seconds later.
			if(!PauseMenu.gameObject.activeSelf && !OptionsMenu.gameObject.activeSelf && !Util.MenuMoving && !YesNoMenu.gameObject.activeSelf)
			{
				Util.Pause=true;

				saver.SetMenuActive(PauseMenu.gameObject);

				PauseMenu.TurnOn();
				soundManager.PlaySound("ClickSound");
				StartCoroutine(MenuMoveOffAfter());
				return;
			}
			// A second Escape closes the pause menu. Setting MenuMoving at once blocks further
			// menu input until ResumeAfter clears it along with Pause.
			if(!Util.MenuMoving && PauseMenu.gameObject.activeSelf)
			{
				soundManager.PlaySound("ClickSound");
				PauseMenu.TurnOff();

				if(!Util.MenuMoving)
				{
				Resume ();
					Util.MenuMoving=true;
				}
				
				return ;
			}

			// From the options menu, Escape goes back to the pause menu and saves the settings
			// through the saver.
			if(!PauseMenu.gameObject.activeSelf && OptionsMenu.gameObject.activeSelf && !Util.MenuMoving)
			{
				saver.SetMenuActive(PauseMenu.gameObject);
				
				PauseMenu.TurnOn();
				soundManager.PlaySound("ClickSound");
				OptionsMenu.TurnOff();
				saver.Save ();

				return ;
			}

			// From the yes/no dialog, Escape goes back to the pause menu.
			if(!PauseMenu.gameObject.activeSelf && YesNoMenu.gameObject.activeSelf && !Util.MenuMoving)
			{
				saver.SetMenuActive(PauseMenu.gameObject);
				YesNoMenu.TurnOff();
				PauseMenu.TurnOn();
				soundManager.PlaySound("ClickSound");

				
				return;
		}


		}

		}
	}

	/// <summary>
	/// Resets the animator speed to 1 because DoublePoints may have left it at 0.5. On scene index
	/// 5, each point also makes Level5 move the target bucket.
	/// </summary>
	public void AddScore()
	{
		score++;
		ScoreText.text=score.ToString();
		ScoreAnim.speed=1;
		ScoreAnim.Play("ScorePlus",-1,0f);
		if(Application.loadedLevel==5)
		{
			lvl5.Change();
		}
	}


	/// <summary>
	/// Lives are clamped at zero. While throwScript.Tossing is true the game is not ended here,
	/// even at zero lives.
	/// </summary>
	public void LoseLife()
	{
		lives--;
		if(lives<=0)
		{
			lives=0;
			
			if(!throwScript.Tossing)
			{
				
				EndGame ();
			}
		}
		LifeText.text=lives.ToString();
		LifeAnim.Play("ScoreLose",-1,0f);
		
	}

	/// <summary>
	/// A gained life is also counted in swish.
	/// </summary>
	public void AddLife()
	{
		swish++;
		lives++;
		LifeText.text=lives.ToString();
		LifeAnim.Play("ScoreGain",-1,0f);

	}

	public void Restart()
	{
		FireWorks.emit=false;
		StartCoroutine(RestartAfter());



	
	}

	/// <summary>
	/// Polls every 0.1 seconds until a pending new high score is saved, then slides the end menu
	/// away and reloads the current scene once the 0.7-second slide is done.
	/// </summary>
	IEnumerator RestartAfter()
	{
		while(!saved && newHighscore)
		{
			yield return new WaitForSeconds(0.1f);
		}
		Util.MenuMoving=false;
		endMenu.TurnOff();
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void MainMenu()
	{
		StartCoroutine(MainMenuAfter());
	}

	public void Resume()
	{
		StartCoroutine(ResumeAfter());
	}

	IEnumerator ResumeAfter()
	{
	
	
		yield return new WaitForSeconds(0.7f);
		Util.Pause=false;
				Util.MenuMoving=false;
	}

	public void EndGameButton()
	{
		FireWorks.emit=false;
		StartCoroutine(EndGameAfter());
	}
	
	IEnumerator EndGameAfter()
	{
		
	
		yield return new WaitForSeconds(0.7f);
		Util.MenuMoving=false;
		EndGame ();
	
	
	}
	IEnumerator MainMenuAfter()
	{
		while(!saved && newHighscore)
		{
			yield return new WaitForSeconds(0.1f);
		}

				Util.MenuMoving=false;
		endMenu.TurnOff();
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Releases the menu lock once the pause panel has finished sliding in.
	/// </summary>
	IEnumerator MenuMoveOffAfter()
	{

		yield return new WaitForSeconds(0.7f);
		Util.MenuMoving=false;
	}



	/// <summary>
	/// Clears MenuMoving before each TurnOff, because Menu.TurnOff does nothing while the flag is
	/// set.
	/// </summary>
	public void EndGame()
	{

		if(PauseMenu.gameObject.activeSelf)
		{
			Util.MenuMoving=false;
			PauseMenu.TurnOff();
		}
		if(OptionsMenu.gameObject.activeSelf)
		{
			Util.MenuMoving=false;
			OptionsMenu.TurnOff();
		}
		if(YesNoMenu.gameObject.activeSelf)
		{
			Util.MenuMoving=false;
			YesNoMenu.TurnOff();
		}

		// The early return means a repeat call does not replay sounds or recheck the high score.
		if(endMenu.gameObject.activeSelf)
			return;
		Util.Pause=true;

		endMenu.gameObject.SetActive(true);

		soundManager.PlaySound("GameOverSound");

		// HighScores is indexed by scene index minus one, so level scenes start at index 1, e.g.
		// scene 3 compares with HighScores[2].
		if(saver.HighScores[Application.loadedLevel-1]<score)
		{
			newHighscore=true;

			StartCoroutine(fireworksafter());
			soundManager.PlaySound("HighscoreSound");

		}
		endMenu.TurnOn();

		EndText ET=GameObject.Find("EndMenu").GetComponent<EndText>();
		ET.Init ();

		// Friend score windows are rebuilt only for a logged-in Facebook user, and the friend
		// entry is updated only on a new high score.
		if(FB.IsLoggedIn)
		{
			if(newHighscore)
			hsPanel.UpdateFBFriendMyScore(score);

			hsPanel.StartCreatingWindows();
		}

		if(newHighscore && HsOffline!=null)
		{
			HsOffline.UpdateHighscore(score);
		}

	}

	/// <summary>
	/// Fireworks start half a second after the end menu and the high-score sound.
	/// </summary>
	IEnumerator fireworksafter()
	{
		yield return new WaitForSeconds(0.5f);
		FireWorks.emit=true;

	}

	/// <summary>
	/// Doubles the score, e.g. 7 becomes 14, and plays the gain animation at half speed until
	/// AddScore restores it.
	/// </summary>
	public void DoublePoints()
	{
		score*=2;
		ScoreText.text=score.ToString();
		ScoreAnim.speed=0.5f;
		ScoreAnim.Play("ScoreGain",-1,0f);
	}

}
