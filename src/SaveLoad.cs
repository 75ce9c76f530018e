/*
 * On Awake, loads or creates the binary save file under the persistent data path. It copies the
 * high scores, volumes, shadow flag and name into public fields and scales every AudioSource found
 * in the scene. Save writes these fields back as a SaveData. Load reads them through a binder that
 * admits only the SaveData type.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveLoad : MonoBehaviour {
	public SaveData save;
	public int[] HighScores;
	public float SoundVolume;
	public float MusicVolume;
	public AudioSource[] audios;
	public float[] audiosMaxVolume;
	private string path = "/TossSaveData4.dat";
	public bool newHighscore;
	public bool Shadows;
	public string name;
	// Use this for initialization
	void Awake () {
		MakeLangManager ();
		// MakeAudios runs before setAudios so that the recorded maximum volumes are the scene's
		// unscaled values.
		MakeAudios ();
		name = string.Empty;
		if(!File.Exists(Application.persistentDataPath + path))
		{
			// A first run starts with five zero scores, full volumes and shadows off, and writes
			// the file at once.
			HighScores = new int[5];
			newHighscore = false;
			MusicVolume = 100;
			SoundVolume = 100;
			Shadows = false;
			for(int i = 0; i < HighScores.Length; i++){
				HighScores[i] = 0;
			}
			Save();
		}
		else
		{
			Load();
		}

		setAudios ();
	}
	public void Quit(){
		Application.Quit ();
	}
	/// <summary>
	/// Any other system language leaves the manager's language as it is.
	/// </summary>
	void MakeLangManager(){
		SmartLocalization.LanguageManager languageManager = SmartLocalization.LanguageManager.Instance; 
		string lang = Application.systemLanguage.ToString();
		if(lang == "English"){
			languageManager.ChangeLanguage("en");
		}
		if(lang == "German"){
			languageManager.ChangeLanguage("de");
		}
		if(lang == "French"){
			languageManager.ChangeLanguage("fr");
		}
	}
	public void MakeAudios(){
		audios = FindObjectsOfType<AudioSource>();
		audiosMaxVolume = new float[audios.Length];
		for(int i=0; i < audios.Length;i++){
			
			audiosMaxVolume[i]=audios[i].volume;
		}
	}
	public void setAudios(){
		for(int i=0; i < audios.Length;i++){
			
			if(audios[i] == null){continue;}
			// Sources with priority 128 count as music and all others as effects; a source with
			// maximum 0.8 at MusicVolume 50 plays at 0.8 * 50 / 100 = 0.4.
			if(audios[i].priority == 128){
				audios[i].volume = audiosMaxVolume[i] * MusicVolume/100;
			}else{
				audios[i].spread = 180f;
				audios[i].volume = audiosMaxVolume[i] * SoundVolume/100;
			}
		}
	}
	void Start () {
	
	}
	void Update () {
	}
	public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// FileMode.Create replaces any existing file.
		FileStream file = File.Open(Application.persistentDataPath + path, FileMode.Create);

		save = new SaveData(HighScores,MusicVolume,SoundVolume,newHighscore,Shadows,name);
		bf.Serialize(file, save);
		file.Close();
	}
	public void Load()
	{
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new SaveDataBinder();
		FileStream file = File.Open(Application.persistentDataPath + path, FileMode.Open);
		
		save = (SaveData)bf.Deserialize(file);
		HighScores = save.HighScores;
		SoundVolume = save.soundVolume;
		MusicVolume = save.musicVolume;
		newHighscore = save.newhighscore;
		Shadows = save.Shadows;
		name = save.Name;
		file.Close();
	}

	public void SetMenuActive(GameObject g){
		if (!Util.MenuMoving)
			g.SetActive (true);
	}

	public void StartLevel(int level){
		// Clears the menu flag before loading the scene by build index.
		Util.MenuMoving = false;
		Application.LoadLevel (level);
	}

}

sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
{
	public override System.Type BindToType(string assemblyName, string typeName)
	{
		// Any other type name in the stream throws, so deserialisation fails instead of building a
		// different type.
		if (typeName == typeof(SaveData).FullName)
			return typeof(SaveData);
		throw new System.Runtime.Serialization.SerializationException("Unexpected type in save data: " + typeName);
	}
}

[System.Serializable]
public class SaveData
{
	[SerializeField]
	public int[] HighScores;
	[SerializeField]
	public float musicVolume;
	[SerializeField]
	public float soundVolume;
	[SerializeField]
	public bool newhighscore;
	[SerializeField]
	public bool Shadows;
	[SerializeField]
	public string Name;

	
	public SaveData(int[] hs,float musicvol, float soundvol,bool newhighscore, bool shadows, string name)
	{
		this.musicVolume = musicvol;
		this.soundVolume = soundvol;
		this.HighScores = hs;
		this.newhighscore = newhighscore;
		this.Shadows = shadows;
		this.Name = name;
	}
}
