using UnityEngine;
using System.Collections;
using System.Text;


public class HighScore : MonoBehaviour {

	public string RetrieveURL;
	public string UploadURL;

	public string RetrieveWorld;
	public string UploadWorld;

	SaveLoad saver;

	private string Score=string.Empty;

	void Start()
	{
		saver=GameObject.Find("Saver").GetComponent<SaveLoad>();
	}

	void Update()
	{
	}

	public void UploadAllScores()
	{
		if(!FB.IsLoggedIn || string.IsNullOrEmpty(UtilFacebook.id))
			return;

			for(int i=0;i<saver.HighScores.Length;i++)
			{
				// Levels are numbered from 1, so HighScores[0] is uploaded as level "1". Each
				// upload is its own coroutine, so they run side by side.
				StartCoroutine(UploadScore(UtilFacebook.id,(i+1).ToString(),saver.HighScores[i].ToString()));

			}

		// The flag is cleared as soon as the uploads start, not when they finish.
		saver.newHighscore=false;

	}

	public IEnumerator RetrieveScore(FBFriend friend)
	{
			if(FB.IsLoggedIn)
			{
		
				for(int i=0;i<5;i++)
				{




					string url=RetrieveURL+friend.PlayerId+"&level="+(i+1).ToString();

					WWW www=new WWW(url);
				
					yield return www;

				
					int index;

					string sc=www.text;
				
					// Keeps only the text before the first '<', or all of it if there is none,
					// e.g. "120<br>" gives "120".
					index=sc.IndexOf("<"); 

				

					if(index<0)
					{
						index=sc.Length;
					}
					
					sc=sc.Remove(index); 

				
					if(www.text=="0"|| string.IsNullOrEmpty(sc))
					{
						friend.scores[i]=0;
					}
					else{
					
							// Any other non-numeric text makes Convert.ToInt32 throw. That ends
							// the coroutine before gotScore is set.
							friend.scores[i]=System.Convert.ToInt32(sc);
					}
				
			

				}
				friend.gotScore=true;
			}

		
	}

	public IEnumerator UploadScore(string id, string level,string score)
	{
		if(FB.IsLoggedIn)
		{
			



			string url=UploadURL+id+"&level="+level+"&score="+score;

			WWW www=new WWW(url);
			yield return www;




		}


	}
	
	
	public IEnumerator RetrieveWorldScores(int level,WorldScores scores)
	{

		print ("RETRIEVE");
			
			
		string url=RetrieveWorld+level.ToString();
			


		WWW www=new WWW(url);

					
		yield return www;

		// The response bytes are decoded as ISO-8859-1 before WorldScores parses them.
		scores.GotText(Encoding.GetEncoding("ISO-8859-1").GetString(www.bytes));
			
	

				
	}

	
}
