using UnityEngine;

/// <summary>
/// One Facebook player in the friends' strip: scores are indexed level - 1.
/// </summary>
[System.Serializable]
public class FBFriend
{
	public bool me;
	public int[] scores = new int[5];
	public string FirstName;
	public Sprite Picture;
	public string PlayerId;
	public bool gotScore;
}
