/*
 * Keeps a UI Text showing the LanguageManager's value for localizedKey. Start subscribes to
 * language changes and fills the text once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Localizes text fields automatically
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour 
	{
		/// <summary>
		/// Key in current language
		/// </summary>
		public string localizedKey = "INSERT_KEY_HERE";
		private Text textObject;
	
		void Start () 
		{
			textObject = this.GetComponent<Text>();
			
			LanguageManager thisLanguageManager = LanguageManager.Instance;
			
			thisLanguageManager.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(thisLanguageManager);
		}
		
		void OnDestroy()
		{
			// HasInstance is checked first, so teardown only unsubscribes from a manager that
			// exists.
			if (LanguageManager.HasInstance)
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
		
		void OnChangeLanguage(LanguageManager thisLanguageManager)
		{
			// The handler ignores its argument and reads the current manager.
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}
}
