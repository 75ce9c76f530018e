// Stand-in for SmartLocalization's LanguageManager (outside code no registry serves): a small working replacement
// that reads the game's language files, Languages/<code>.txt beside the program, one key=value a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager instance;
		Dictionary<string, string> texts;

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }
		public static bool HasInstance { get { return instance != null; } }

		LanguageManager() { Read("en"); }

		public void ChangeLanguage(string languageCode)
		{
			Read(languageCode);
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}

		void Read(string languageCode)
		{
			texts = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Languages", languageCode + ".txt"))
				.Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		}
	}
}
