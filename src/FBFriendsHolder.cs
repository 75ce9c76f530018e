using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the Facebook friends across scene loads: the first copy is kept, a later one destroys itself.
/// </summary>
public class FBFriendsHolder : MonoBehaviour {
	public List<FBFriend> FBfriends = new List<FBFriend>();

	void Awake () {
		if(Util.FacebookFriendsInstance != null && Util.FacebookFriendsInstance != gameObject)
		{
			Destroy(gameObject);
			return;
		}
		Util.FacebookFriendsInstance = gameObject;
		DontDestroyOnLoad(gameObject);
	}
}
