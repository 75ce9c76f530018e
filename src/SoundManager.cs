/*
 * Plays one of four music tracks at random on start, plays effects by name, and pans the fan sound
 * left or right.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource music,music2,music3,music4, ScoreSound, SwishSound, ClickSound, ThrowSound, CollideSound, CollideBasketSound, GameOverSound,AlarmSound;
	public AudioSource fan;
	public AudioSource HighscoreSound;
	
	void Start ()
	{
		// Integer Random.Range excludes the upper bound, so rand is 0 to 3, one value per track.
		int rand = Random.Range (0, 4);
		if(rand == 0){
			music.Play ();
		}
		if(rand == 1){
			music2.Play ();
		}
		if(rand == 2){
			music3.Play ();
		}
		if(rand == 3){
			music4.Play ();
		}
	}

	public void PlaySound (string name)
	{
		// While a menu is moving, a click falls through and nothing plays; clicks in the first 0.2
		// s after a scene load are dropped as well.
		if(!Util.MenuMoving && name == "ClickSound"){
			if(Time.timeSinceLevelLoad < 0.2) return;
			ClickSound.Play();
			return;
		}
		if(name == "ScoreSound"){
			ScoreSound.Play();
			return;
		}
		if(name == "HighscoreSound"){
			HighscoreSound.Play();
			return;
		}
		if(name == "SwishSound"){
			SwishSound.Play();
			return;
		}
		if(name == "CollideSound"){
			CollideSound.Play();
			return;
		}
		if(name == "ThrowSound"){
			ThrowSound.Play();
			return;
		}
		if(name == "CollideBasketSound"){
			CollideBasketSound.Play();
			return;
		}
		if(name == "GameOverSound"){
			
			// Game-over and alarm sounds do not restart while playing, the other effects restart
			// on each call, and unknown names play nothing.
			if(!GameOverSound.isPlaying){
				
				GameOverSound.Play();
			}
			return;
		}
		if(name == "AlarmSound"){
			
			if(!AlarmSound.isPlaying){
				
				AlarmSound.Play();
			}
			return;
		}
	}
	public void PlayFanLeft(){
		this.fan.pan = -0.65f;
		this.fan.Play ();
	}
	public void PlayFanRight(){
		this.fan.pan = 0.65f;
		this.fan.Play ();
	}
	public void StopFan(){
		this.fan.Stop ();
	}
}
