using UnityEngine;

public class CreditsText : MonoBehaviour {
		
	public Animator anim;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void PlayCredits()
	{
		// Restarts the clip at layer 0 from its start on every call.
		anim.Play("CreditsAnim", 0,0);
	}
}
