/*
 * Drops a painting once when an object tagged "flummi" hits it. It removes the hinge joint, pushes
 * the painting, shows the localized "Secret" text at its position facing the camera, plays the
 * swish sound and animation, and awards 10 points.
 */
using UnityEngine;

public class Painting : MonoBehaviour {

	public Game game;

	bool fallen=false;

	public TextMesh[] GameTexts;

	SmartLocalization.LanguageManager langManager;

	public SoundManager soundManager;

	// Use this for initialization
	void Start () {

		langManager = SmartLocalization.LanguageManager.Instance;
	
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="flummi")
		{
			Fall ();

		}
	}

	void Fall()
	{
		if(!fallen)
		{
			fallen=true;
			Destroy(hingeJoint);

			GameTexts[0].text=langManager.GetTextValue("Secret");
			GameTexts[1].text=langManager.GetTextValue("Secret");

			soundManager.PlaySound("SwishSound");
			GameTexts[0].color=Color.blue;
			GameTexts[0].transform.position=transform.position;
			// LookAt aims the text at the camera, and the 180-degree turn flips it so it reads
			// from the camera side.
			GameTexts[0].transform.LookAt(Camera.main.transform.position);
			GameTexts[0].transform.Rotate(new Vector3(0,180,0));
			Animator anim=GameTexts[0].GetComponent<Animator>();
			rigidbody.AddForce(0,0,100);
			anim.Play("SwishAnim",-1,0f);

			// Ten AddScore calls instead of adding 10 at once, so each point runs the score
			// animation and the Level5 check.
			for(int i=0;i<10;i++)
			{
				game.AddScore();
			}
		}
	}
}
