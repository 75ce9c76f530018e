/*
 * Puts a localized label on a UI Text. For the music and sound labels it also keeps the volume
 * value, its slider and the saved audio settings in step. SetSliderText writes the value to
 * SaveLoad, reapplies the audio, and appends the number to the label.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ButtonText : MonoBehaviour 
{
	public string TextKey;
	private Text text;
	private string textValue;
	
	public bool isSlider;
	public UnityEngine.UI.Slider slider;
	private string sliderText;
	
	private SaveLoad saver;
	private LanguageManager langManager;
	private float JoystickMaxSize = 52f;
	private float ButtonmaxSize = 35f;
	
	void Start()
	{
		saver = GameObject.Find("Saver").GetComponent<SaveLoad>();		
		text = GetComponent<Text>();
		langManager = LanguageManager.Instance;
		
		textValue = langManager.GetTextValue(TextKey);		
		text.text = textValue;			
		
		if(isSlider)
		{			
			// The GameObject's name, not a field, picks which volume is bound, and any other name
			// leaves only the plain label.
			switch (name)
			{
				case "MusicText":	
					SetSliderText(saver.MusicVolume);				
					break;
					
				case "SoundText":
					SetSliderText(saver.SoundVolume);									
					break;
			}
		}
	}	
	
	public void SetSliderText(float sliderValue)
	{				
		switch (name)
		{
			case "MusicText":						
				saver.MusicVolume = sliderValue;				
				saver.setAudios();				
				break;
				
			case "SoundText":
				saver.SoundVolume = sliderValue;				
				saver.setAudios();								
				break;
		}
		
		text.text = textValue + " " + sliderValue.ToString();
		slider.value = sliderValue;
	}
}
