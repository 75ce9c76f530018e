using UnityEngine;
using System.Collections;

/// <summary>
/// The ball. Its first collision hands on the next ball; a thrown ball not in a basket after MissTime seconds is
/// a miss and costs a life.
/// </summary>
public class Flummi : MonoBehaviour {
	public bool InBasket, newThrowTriggered, collided, thrown;
	public bool Animating, Animating2;
	public Throw throwScript;
	public float MissTime = 4f;
	private float flightTime;
	private bool missed;
	private Game game;

	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
		StartCoroutine(Appear());
	}

	void Update () {
		if(!thrown || InBasket || missed)
			return;
		flightTime += Time.deltaTime;
		if(flightTime > MissTime)
		{
			missed = true;
			game.LoseLife();
			HandOn();
			throwScript.CheckEndGame();
			FadeOut();
		}
	}

	void OnCollisionEnter(Collision col)
	{
		collided = true;
		if(col.gameObject.tag == "basket")
			throwScript.CollideBasketSound();
		else
			throwScript.CollideSound();
		throwScript.emitCollision(transform.position);
		HandOn();
	}

	void HandOn()
	{
		if(!newThrowTriggered)
		{
			newThrowTriggered = true;
			throwScript.NewThrow();
		}
	}

	/// <summary>
	/// The new ball grows to full size in 0.5 s.
	/// </summary>
	IEnumerator Appear()
	{
		Animating = true;
		Vector3 scale = transform.localScale;
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			transform.localScale = scale * (t / 0.5f);
			yield return null;
		}
		transform.localScale = scale;
		Animating = false;
	}

	public void FadeOut()
	{
		if(!Animating2)
			StartCoroutine(Fade());
	}

	IEnumerator Fade()
	{
		Animating2 = true;
		Color c = renderer.material.color;
		while(c.a > 0)
		{
			c.a -= Time.deltaTime * 2;
			renderer.material.color = c;
			yield return null;
		}
		Destroy(gameObject);
	}
}
