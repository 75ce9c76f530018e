/*
 * Builds a horizontal strip of high-score cards for one level from the friends list on the
 * "FacebookFriends" object. createWindows hides the Deactivate objects, sorts the shared list by
 * this level's score and clears the old cards. It then lays out one card for each friend with a
 * nonzero score, plus the player. Finally it shifts the panel toward the player's card and widens
 * it to fit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HSPanel : MonoBehaviour {
	public int level;
	public GameObject HighscoreWindowPrefab;
	private RectTransform myTransform;
	public Canvas canvas;
	private float intervall;
	private float StartPosX = 133f;
	public FBFriendsHolder fbfriends;
	private List<FBFriend> friends;
	private int friendsShown;
	public GameObject[] Deactivate;

	// Use this for initialization
	void Start () {
		fbfriends = GameObject.Find ("FacebookFriends").GetComponent<FBFriendsHolder> ();
	}

	public void DeleteWindows(){
		foreach (Transform child in GetComponentInChildren<Transform> ()) {
			Destroy(child.gameObject);
		}
	}
	IEnumerator CreateWindowsWhenFinished(){
		while (!UtilFacebook.FriendsLoadFinished)
			yield return new WaitForSeconds (0.2f);
		createWindows ();
	}
	public void StartCreatingWindows(){
		// Ignored while Util.MenuMoving is set; otherwise the coroutine polls every 0.2 s until
		// the friend load is finished, then builds.
		if (!Util.MenuMoving)
			StartCoroutine(CreateWindowsWhenFinished());
	}
	public void UpdateFBFriendMyScore(int score){
		fbfriends = GameObject.Find ("FacebookFriends").GetComponent<FBFriendsHolder> ();
		friends = fbfriends.FBfriends;
		foreach (FBFriend item in friends) {
			if(item.me){
				// Scores are indexed by level - 1, and only the player's own entry is written.
				item.scores[this.level - 1] = score;
				break;
			}
		}
	}
	public void createWindows(){
		myTransform = this.GetComponent<RectTransform> ();
		//deactivate restart button
		foreach (GameObject g in Deactivate) {
			if(g != null)
				g.SetActive(false);
		}
		fbfriends = GameObject.Find ("FacebookFriends").GetComponent<FBFriendsHolder> ();
		friends = fbfriends.FBfriends;
		myTransform.sizeDelta = new Vector2(785,myTransform.sizeDelta.y);
		// A width of 785 gives a slot of 785 / 3 + 2 = 263.67, with three cards in view; each card
		// is 785 / 3 - 10 = 251.67 square, placed at x = 133 + index * 263.67.
		intervall = myTransform.sizeDelta.x / 3f + 2f;
		DeleteWindows ();
		SortFBFriends (level);
		friendsShown = 0;
		int index = 0;
		int indexme = 0;
		for (int i = 0; i < friends.Count; i++) {
			FBFriend friend = friends[i];
			if(friend.me){
				friend.FirstName = UtilFacebook.first_name;
			}
			// Skipped friends do not advance index, so the rank label follows display order.
			if(friend.scores[this.level-1] == 0 && !friend.me) continue;

			GameObject win = Instantiate(HighscoreWindowPrefab) as GameObject;
			win.name = this.gameObject.name + " item at (" + index + ")";
			win.transform.parent = this.gameObject.transform;
			win.transform.localScale = Vector3.one;
			RectTransform rect = win.GetComponent<RectTransform>();
			Vector3 pos = rect.position;
			pos.x = StartPosX + index * intervall;
			rect.localPosition = pos;
			rect.sizeDelta = new Vector2(myTransform.sizeDelta.x/3f-10,myTransform.sizeDelta.x/3f-10);
			HighscoreWindow win_script = rect.gameObject.GetComponent<HighscoreWindow>();
			if(friend.me)
				indexme = index;
			win_script.SetWindow((index+1).ToString() + ". " + friend.FirstName, friend.scores[this.level-1], friend.Picture, friend.me, friend);
			friendsShown++;
			index++;
		}
		// With the player at index 5, the panel moves left by 4 * 263.67 = 1054.67, leaving the
		// player's card in the second slot; the first three indices need no shift.
		if(indexme > 2){
			myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x - intervall*(indexme - 1),myTransform.anchoredPosition.y);
		}
		myTransform.sizeDelta = new Vector2(CalculateWidth(),myTransform.sizeDelta.y);

	}
	/// <summary>
	/// Fewer than four cards keep the 785 width; 5 cards give 5 * 263.67 + 2 = 1320.33.
	/// </summary>
	float CalculateWidth(){
		if (friendsShown < 4)
			return myTransform.sizeDelta.x;
		return friendsShown * intervall +2;
	}
	/// <summary>
	/// Each pass moves the lowest score among positions i onward to the front, so the list ends
	/// highest score first, and it is stored back on the holder.
	/// </summary>
	void SortFBFriends(int level){
		friends = fbfriends.FBfriends;
		int min = 9999999;
		int index = 0;
		for (int i = 0; i < friends.Count; i++) {
			for (int j = i; j < friends.Count; j++) {
				if(friends[j].scores[level-1] < min){
					min = friends[j].scores[level-1];
					index = j;
				}
			}
			friends.Insert(0,friends[index]);
			friends.RemoveAt(index+1);
			min = 9999999;
			index = 0;
		}
		fbfriends.FBfriends = friends;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
