/*
 * Hides a bucket after repeated scores in the same bucket and brings it back when the other bucket
 * is hit. Do tracks the sequence and sets fade flags. Update then moves the alpha of both bucket
 * materials by Time.deltaTime each frame, so a fade lasts about a second. While a bucket is
 * hidden, its mesh collider and floor object are off and its rigidbody is kinematic; the fade-in
 * restores the collider and floor.
 */
using UnityEngine;

public class Level2 : MonoBehaviour {

	public GameObject bucket1,bucket2,bucketFloor1,bucketFloor2;

	bool fadingoutbucket1,fadingoutbucket2,fadinginbucket1,fadinginbucket2;

	public string lastBucket="";

	public int TimesInRow=0;

	public Game game;

	public Material transMat1,transMat2,normMat1,normMat2;

	public Shader TransSpec,TransSpec2,Spec;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// renderer.material is the first material, so this write updates materials[0]. The flag is
		// cleared when either alpha reaches zero.
		if(fadingoutbucket1)
		{
			Color c=bucket1.renderer.materials[0].color;
			c.a-=Time.deltaTime;
			bucket1.renderer.material.color=c;
			if(c.a<=0)
				fadingoutbucket1=false;


			c=bucket1.renderer.materials[1].color;
			c.a-=Time.deltaTime;
			bucket1.renderer.materials[1].color=c;

			// Once the second material is invisible, the first gets the TransSpec2 shader.
			if(c.a<=0)
			{
				bucket1.renderer.materials[0].shader=TransSpec2;
				fadingoutbucket1=false;
			}
		

		}


		if(fadingoutbucket2)
		{
			Color c=bucket2.renderer.materials[0].color;
			c.a-=Time.deltaTime;
			bucket2.renderer.material.color=c;
			if(c.a<=0)
				fadingoutbucket2=false;


			c=bucket2.renderer.materials[1].color;
			c.a-=Time.deltaTime;
			bucket2.renderer.materials[1].color=c;
		
			
			if(c.a<=0)
			{
				bucket2.renderer.materials[0].shader=TransSpec2;
				fadingoutbucket2=false;
			}
			

		}


		// Only the second material's alpha decides when the fade-in ends. At that point the normal
		// materials, the collider and the floor come back.
		if(fadinginbucket1)
		{
			Color c=bucket1.renderer.materials[0].color;
			c.a+=Time.deltaTime;
			bucket1.renderer.materials[0].color=c;


			c=bucket1.renderer.materials[1].color;
			c.a+=Time.deltaTime;
			bucket1.renderer.materials[1].color=c;

			if(c.a>=1f)
			{
				fadinginbucket1=false;
				bucket1.renderer.materials=new Material[]{normMat1,normMat2};
				bucket1.renderer.materials[1].shader=Spec;
				bucket1.GetComponent<MeshCollider>().enabled=true;
				bucket1.rigidbody.isKinematic=false;
				bucketFloor1.SetActive(true);

			}



		}




		if(fadinginbucket2)
		{
			Color c=bucket2.renderer.materials[0].color;
			c.a+=Time.deltaTime;
			bucket2.renderer.materials[0].color=c;

			c=bucket2.renderer.materials[1].color;
			c.a+=Time.deltaTime;
			bucket2.renderer.materials[1].color=c;
		
			
			if(c.a>=1f)
			{
				fadinginbucket2=false;
				bucket2.renderer.materials=new Material[]{normMat1,normMat2};
				bucket2.renderer.materials[1].shader=Spec;
				bucket2.GetComponent<MeshCollider>().enabled=true;
				bucket2.rigidbody.isKinematic=true;
				bucketFloor2.SetActive(true);
			}
			
			
			
		}
	}

	/// <summary>
	/// The first score in a bucket sets lastBucket with the count at 0. Scores A,A,A,A,A push
	/// TimesInRow to 4 on the fifth, which starts the fade. Later repeats go past 4 and do not fade
	/// again.
	/// </summary>
	public void Do(string bucketName)
	{
		if(bucketName==lastBucket)
		{
			TimesInRow++;
			if(TimesInRow==4)
			{

				// Fade Out
				if(bucketName==bucket1.name)
				{
					fadingoutbucket1=true;
					// Transparent materials are swapped in so the alpha changes show.
					bucket1.renderer.materials=new Material[]{transMat1,transMat2};
			
					bucket1.renderer.materials[0].shader=TransSpec;

					bucket1.renderer.materials[1].shader=TransSpec2;

					bucket1.GetComponent<MeshCollider>().enabled=false;
					bucket1.rigidbody.isKinematic=true;

					bucketFloor1.SetActive(false);

					

				}

				if(bucketName==bucket2.name)
				{
					fadingoutbucket2=true;
					bucket2.rigidbody.isKinematic=true;

					bucket2.renderer.materials=new Material[]{transMat1,transMat2};

					bucket2.renderer.materials[0].shader=TransSpec;

					bucket2.renderer.materials[1].shader=TransSpec2;

					bucket2.GetComponent<MeshCollider>().enabled=false;

					bucketFloor2.SetActive(false);

					

				}


			}
		}
		else
		{


			// A score in the other bucket after a streak of four or more fades the hidden bucket
			// back in. For example, after a bucket1 streak, a bucket2 score brings bucket1 back.
			// Any bucket switch resets the count.
			if(TimesInRow>=4)
			{
				if(bucketName==bucket1.name)
				{
					fadinginbucket2=true;
					bucket2.renderer.materials[0].shader=TransSpec;


				}
				if(bucketName==bucket2.name)
				{
					fadinginbucket1=true;
					bucket1.renderer.materials[0].shader=TransSpec;

				}
			}

			TimesInRow=0;
		}
		lastBucket=bucketName;
	}

}
