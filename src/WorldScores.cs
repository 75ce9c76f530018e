/*
 * Requests level 1 world scores on start and turns the returned text into numbered rows under this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldScores : MonoBehaviour {
	public int level;
	public HighScore hs;
	public string scoresText;
	public GameObject highscoreField;
	public Text LoadingText;
	// Use this for initialization
	void Start () {
		Retrieve (1);
	}
	public void Retrieve(int level){
		StartCoroutine (hs.RetrieveWorldScores (level, this));
	}
	public void GotText(string text){
		string name;
		string score;
		int ind;
		int counter = 1;
		GameObject text_box;
		Text t;
		// Each entry is name:score ending in "%&%&%", so "Ann:120%&%&%Bob:90%&%&%" gives "1. Ann:
		// 120" and "2. Bob: 90"; a name ends at its first colon, and any text after the last
		// separator is ignored.
		while (text.Contains ("%&%&%")) {
			ind = text.IndexOf(":");
			name = text.Substring(0,ind);
			text = text.Remove (0, ind);
			ind = text.IndexOf("%&%&%");
			score = text.Substring (1, ind-1);
			text = text.Remove(0,ind+5);

			text_box = (GameObject)GameObject.Instantiate (highscoreField, this.transform.position, Quaternion.identity);
			text_box.transform.SetParent (this.transform, false);
			t = text_box.GetComponentInChildren<Text>();
			t.text = counter + ". " + name + ": " + score;
			counter++;
		}
		LoadingText.enabled = false;
	}
}
