using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Facebook login (a menu button): fills FBFriendsHolder with the player and the friends, retrieves their scores
/// and pictures and posts the player's scores that were not posted yet.
/// </summary>
public class UtilFacebook : MonoBehaviour {
	public static string id;
	public static string first_name;
	public static bool FriendsLoadFinished;

	private HighScore highscore;
	private List<FBFriend> friends;

	public void Login()
	{
		FB.Login("public_profile,user_friends", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		if(!FB.IsLoggedIn)
			return;
		FriendsLoadFinished = false;
		highscore = GameObject.Find("HighScore").GetComponent<HighScore>();
		friends = GameObject.Find("FacebookFriends").GetComponent<FBFriendsHolder>().FBfriends;
		friends.Clear();
		FB.API("/me", MeCallback);
		// Posted before the scores are retrieved, so the player's own entry is current.
		if(GameObject.Find("Saver").GetComponent<SaveLoad>().newHighscore)
			highscore.UploadAllScores();
		AddFriend(id, first_name, true);
		FB.API("/me/friends", FriendsCallback);
		StartCoroutine(WaitForScores());
	}

	void MeCallback(FBResult result)
	{
		id = result.Users[0][0];
		first_name = result.Users[0][1];
	}

	void FriendsCallback(FBResult result)
	{
		foreach(string[] user in result.Users)
			AddFriend(user[0], user[1], false);
	}

	void AddFriend(string playerId, string firstName, bool me)
	{
		FBFriend friend = new FBFriend();
		friend.PlayerId = playerId;
		friend.FirstName = firstName;
		friend.me = me;
		friends.Add(friend);
		StartCoroutine(highscore.RetrieveScore(friend));
		FB.API("/" + playerId + "/picture", result => friend.Picture = result.Texture);
	}

	IEnumerator WaitForScores()
	{
		while(friends.Exists(f => !f.gotScore))
			yield return null;
		FriendsLoadFinished = true;
	}
}
