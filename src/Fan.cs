using UnityEngine;

/// <summary>
/// Level 3: blows the flying ball sideways; each Change turns the wind left or right at random.
/// </summary>
public class Fan : MonoBehaviour {
	public GameObject flum;
	public float force = 10f;
	private int dir;
	private SoundManager soundManager;

	void Start () {
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		Change();
	}

	void FixedUpdate () {
		// Only a ball that has left the hand is blown.
		if(flum != null && !flum.rigidbody.isKinematic)
			flum.rigidbody.AddForce(dir * force, 0, 0);
	}

	public void Change()
	{
		dir = (Random.Range(0, 2) == 0) ? -1 : 1;
		if(dir < 0)
			soundManager.PlayFanLeft();
		else
			soundManager.PlayFanRight();
	}
}
