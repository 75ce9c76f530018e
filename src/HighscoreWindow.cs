/*
 * Shows one high-score card. SetWindow fills the name, score and picture and colours the player's
 * own name. If the friend's picture is still missing, it polls the friend's Picture every 0.4 s
 * until one is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HighscoreWindow : MonoBehaviour {

	public Color MyNameColor;
	public Text Name;
	public Text Highscore;
	public Image Pic;
	public Sprite picture;
	private string id;
	private FBFriendsHolder fbFriends;
	private FBFriend friend;

	public void SetWindow(string name, int highscore, Sprite pic, bool me, FBFriend friend){
		this.friend = friend;
		Name.text = name;
		if(me)
			Name.color = MyNameColor;
		Highscore.text = highscore.ToString();
		
		Image myPic = Pic.GetComponent<Image>();
		myPic.sprite = pic;
		if(myPic.sprite == null)
			StartCoroutine(UpdatePic());
	}
	IEnumerator UpdatePic(){
		yield return new WaitForSeconds(0.4f);
		Image myPic = Pic.GetComponent<Image>();
		// The loop keeps running for as long as the friend has no picture.
		while(myPic.sprite == null){
			myPic.sprite = friend.Picture;
			yield return new WaitForSeconds(0.4f);
		}

	}
}
