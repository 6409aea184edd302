// Stand-in for UnityEngine (the Unity engine's scripting API): Application, SystemLanguage and
// Resources (assets are plain JSON files under Resources.RootPath, read with Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>
	/// This enum has no ChineseSimplified or ChineseTraditional, which Unity's enum has, so every
	/// Chinese culture maps to Chinese here.
	/// </summary>
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
		Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		Unknown
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		static readonly Dictionary<string, SystemLanguage> s_Languages = new Dictionary<string, SystemLanguage>
		{
			{ "af", SystemLanguage.Afrikaans }, { "ar", SystemLanguage.Arabic }, { "eu", SystemLanguage.Basque },
			{ "be", SystemLanguage.Belarusian }, { "bg", SystemLanguage.Bulgarian }, { "ca", SystemLanguage.Catalan },
			{ "zh", SystemLanguage.Chinese }, { "cs", SystemLanguage.Czech }, { "da", SystemLanguage.Danish },
			{ "nl", SystemLanguage.Dutch }, { "en", SystemLanguage.English }, { "et", SystemLanguage.Estonian },
			{ "fo", SystemLanguage.Faroese }, { "fi", SystemLanguage.Finnish }, { "fr", SystemLanguage.French },
			{ "de", SystemLanguage.German }, { "el", SystemLanguage.Greek }, { "he", SystemLanguage.Hebrew },
			{ "hu", SystemLanguage.Hungarian }, { "is", SystemLanguage.Icelandic }, { "id", SystemLanguage.Indonesian },
			{ "it", SystemLanguage.Italian }, { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean },
			{ "lv", SystemLanguage.Latvian }, { "lt", SystemLanguage.Lithuanian }, { "no", SystemLanguage.Norwegian },
			{ "nb", SystemLanguage.Norwegian }, { "nn", SystemLanguage.Norwegian }, { "pl", SystemLanguage.Polish },
			{ "pt", SystemLanguage.Portuguese }, { "ro", SystemLanguage.Romanian }, { "ru", SystemLanguage.Russian },
			{ "hr", SystemLanguage.SerboCroatian }, { "sr", SystemLanguage.SerboCroatian }, { "bs", SystemLanguage.SerboCroatian },
			{ "sk", SystemLanguage.Slovak }, { "sl", SystemLanguage.Slovenian }, { "es", SystemLanguage.Spanish },
			{ "sv", SystemLanguage.Swedish }, { "th", SystemLanguage.Thai }, { "tr", SystemLanguage.Turkish },
			{ "uk", SystemLanguage.Ukrainian }, { "vi", SystemLanguage.Vietnamese },
		};

		/// Default: env UNITY_PERSISTENT_DATA_PATH, else <current directory>/data. Created when read.
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(s_PersistentDataPath))
				{
					string l_env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					s_PersistentDataPath = string.IsNullOrEmpty(l_env) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : l_env;
				}
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		/// From CultureInfo.CurrentUICulture's two-letter language code.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string l_code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				return s_Languages.TryGetValue(l_code, out SystemLanguage l_lang) ? l_lang : SystemLanguage.Unknown;
			}
		}
	}

	public static class Resources
	{
		/// Stand-in extra: the folder the assets are read from.
		public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <RootPath>/<path>.json into a new T (ScriptableObjects are named after the file); null if absent.
		public static T Load<T>(string p_path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset)) return Load(p_path) as T;
			string l_file = Path.Combine(RootPath, p_path + ".json");
			return File.Exists(l_file) ? (T)Read(typeof(T), l_file) : null;
		}

		/// A TextAsset with the bytes of <path>.bytes, else of <path>.json; null if neither exists.
		public static Object Load(string p_path)
		{
			// Only text assets come back here, unlike Unity, which returns whatever asset sits at
			// the path.
			foreach (string l_ext in new[] { ".bytes", ".json" })
			{
				string l_file = Path.Combine(RootPath, p_path + l_ext);
				if (File.Exists(l_file)) return new TextAsset(File.ReadAllBytes(l_file)) { name = Path.GetFileNameWithoutExtension(l_file) };
			}
			return null;
		}

		/// Every .json file of the folder (file name order).
		public static T[] LoadAll<T>(string p_folder) where T : Object
		{
			string l_dir = Path.Combine(RootPath, p_folder);
			if (!Directory.Exists(l_dir)) return new T[0];
			string[] l_files = Directory.GetFiles(l_dir, "*.json");
			Array.Sort(l_files, StringComparer.Ordinal);
			List<T> l_result = new List<T>();
			foreach (string l_file in l_files) l_result.Add((T)Read(typeof(T), l_file));
			return l_result.ToArray();
		}

		/// <summary>
		/// This does nothing and returns void in the stub; Unity's version returns an
		/// AsyncOperation that unloads assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object Read(Type p_type, string p_file)
		{
			Object l_obj = (Object)Activator.CreateInstance(p_type, true);
			JsonConvert.PopulateObject(File.ReadAllText(p_file), l_obj);
			l_obj.name = Path.GetFileNameWithoutExtension(p_file);
			return l_obj;
		}
	}
}
