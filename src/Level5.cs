/*
 * Moves the target among seven buckets. Each Change fades the current bucket out and fades in a
 * different, randomly chosen bucket tinted with a random entry of Colors. Update moves both fades
 * on by Time.deltaTime of alpha per frame, and 99 in fadingIn or fadingOut means no fade is
 * running. Random.Range(0,7) gives indices 0 to 6, so Buckets, BucketRenderer and Colors need at
 * least seven entries.
 */
using UnityEngine;

public class Level5 : MonoBehaviour {

	public GameObject[] Buckets;
	public Renderer[] BucketRenderer;

	public int currentBucket;

	int rdm;

	float Alpha;

	public Shader Spec,Trans;

	public Material transMat1,transMat2,normMat1,normMat2;

	public Color[] Colors;

	// Use this for initialization
	void Start () {
	
		// At level start this fades out whichever bucket currentBucket names in the inspector.
		Change ();

	}
	
	// Update is called once per frame
	void Update () {

		FadeIn ();
		FadeOut ();

	}

	int fadingIn=99;

	void FadeIn()
	{
		if(fadingIn==99)
			return;

		Color c=BucketRenderer[fadingIn].materials[0].color;
		c.a+=Time.deltaTime;
		BucketRenderer[fadingIn].materials[0].color=c;
		c=BucketRenderer[fadingIn].materials[1].color;
		c.a+=Time.deltaTime;
		BucketRenderer[fadingIn].materials[1].color=c;
		
		// The fade-in ends when the second material is opaque, and the normal materials are then
		// restored.
		if(c.a>=1f)
		{

			BucketRenderer[fadingIn].materials[0]=normMat1;
			BucketRenderer[fadingIn].materials[1]=normMat2;
			BucketRenderer[fadingIn].materials[1].shader=Spec;
	fadingIn=99;

		}
	}
	int fadingOut=99;
	void FadeOut()
	{
		if(fadingOut==99)
			return;

		Color c=BucketRenderer[fadingOut].materials[0].color;
		c.a-=Time.deltaTime;
		BucketRenderer[fadingOut].material.color=c;
		
		// The fade-out ends, and the bucket is deactivated, once the first material's alpha
		// reaches zero.
		if(c.a<=0)
		{
			Buckets[fadingOut].SetActive(false);

			fadingOut=99;
			return;
		}

		c=BucketRenderer[fadingOut].materials[1].color;
		c.a-=Time.deltaTime;
		BucketRenderer[fadingOut].materials[1].color=c;


	}

	public void Change()
	{
		fadingOut=currentBucket;
		BucketRenderer[fadingOut].materials[1].shader=Trans;
		BucketRenderer[fadingOut].materials[1].SetFloat("_Shininess",0.4f);

		// Rerolls until the index differs, so the same bucket is never picked twice in a row.
		rdm=Random.Range(0,7);
		while(rdm==currentBucket)
		{
			rdm=Random.Range(0,7);
		}

		currentBucket=rdm;
		int index=Random.Range(0,7);


		BucketRenderer[currentBucket].materials[0].color=Colors[index];
		BucketRenderer[currentBucket].materials[1].color=Colors[index];
		TurnOnBucket ();


	}


	/// <summary>
	/// Alpha is zeroed before activation so the fade-in starts from invisible.
	/// </summary>
	void TurnOnBucket()
	{
		Color c=BucketRenderer[currentBucket].materials[0].color;
		c.a=0;
		BucketRenderer[currentBucket].materials[0].color=c;
		c=BucketRenderer[currentBucket].materials[1].color;
		c.a=0;
		BucketRenderer[currentBucket].materials[1].color=c;

		fadingIn=currentBucket;
		Buckets[currentBucket].SetActive(true);

	}
}
