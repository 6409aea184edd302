/*
 * Holds a fixed table of ISO 639-1 entries and looks them up by either key. Each entry pairs an
 * English display name and a two-letter code with a Unity SystemLanguage value. The table is built
 * once, on the first read of LanguageList. Both lookup methods scan it from front to back and
 * return the first match or null. Most entries carry SystemLanguage.Unknown, so they can only be
 * found by their code. Entry order decides which entry FromLanguage returns when several share a
 * value. ISO639Language is the read-only record type the table is made of.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolraRix
{
	/// <summary>
	/// http://en.wikipedia.org/wiki/List_of_ISO_639-1_codes
	/// </summary>
	public static class ISO639
	{
		/// <summary>
		/// Cache for the table; it stays null until LanguageList is first read, then holds the one
		/// list that every later lookup scans.
		/// </summary>
		private static List<ISO639Language> m_languageList;
		/// <summary>
		/// Builds the table on first access and returns the same list instance afterwards. Callers
		/// get the shared list itself, not a copy, so anything they add, remove or reorder is seen
		/// by FromAlpha2 and FromLanguage from then on.
		/// </summary>
		public static List<ISO639Language> LanguageList { get { if(m_languageList == null) { m_languageList = BuildCollection(); } return m_languageList; } }
		
		/// <summary>
		/// Returns the entry whose two-letter code equals p_alpha2, or null when none does.
		/// Matching is exact: "en" finds English, while "EN", "en-gb" or "en " return null. Callers
		/// holding a regional tag such as "en-gb" must cut it to its first two characters first.
		/// </summary>
		public static ISO639Language FromAlpha2(string p_alpha2)
		{
			// Reads LanguageList on every pass, which triggers the one-time build on the first
			// call; the scan is linear over the 184 entries and stops at the first match.
			for(int i=0; i<LanguageList.Count; i++)
			{
				// The static string.Equals compares ordinally and case-sensitively and accepts
				// null, so a null p_alpha2 matches no entry here and the method returns null
				// rather than throwing.
				if(string.Equals(p_alpha2, LanguageList[i].Alpha2))
				{
					return LanguageList[i];
				}
			}
			// Reached for empty, null, wrongly cased or unlisted codes, so callers must check the
			// result for null.
			return null;
		}

		/// <summary>
		/// Returns the first entry whose Language equals p_language, or null. Because list order
		/// decides ties, SystemLanguage.Unknown returns Abkhaz ("ab"), the first Unknown entry,
		/// rather than a meaningful language. A SystemLanguage value that no entry uses returns
		/// null.
		/// </summary>
		public static ISO639Language FromLanguage(SystemLanguage p_language)
		{
			for(int i=0; i<LanguageList.Count; i++)
			{
				// Plain enum comparison; only entries given a value other than Unknown in
				// BuildCollection give a useful result this way.
				if(p_language == LanguageList[i].Language)
				{
					return LanguageList[i];
				}
			}
			// No entry carries p_language.
			return null;
		}
		
		/// <summary>
		/// Creates the table in a fixed order. That order matters only to FromLanguage, where the
		/// first entry with a given SystemLanguage wins. Each call makes a fresh list, and
		/// LanguageList calls it only while the cache is null.
		/// </summary>
		private static List<ISO639Language> BuildCollection()
		{
			List<ISO639Language> list = new List<ISO639Language>();
			// Entries given SystemLanguage.Unknown can only be found through FromAlpha2; because
			// this one comes first, FromLanguage(SystemLanguage.Unknown) returns it.
			list.Add(new ISO639Language("Abkhaz", "ab", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Afar", "aa", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Afrikaans", "af", SystemLanguage.Afrikaans));
			list.Add(new ISO639Language("Akan", "ak", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Albanian", "sq", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Amharic", "am", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Arabic", "ar", SystemLanguage.Arabic));
			list.Add(new ISO639Language("Aragonese", "an", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Armenian", "hy", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Assamese", "as", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Avaric", "av", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Avestan", "ae", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Aymara", "ay", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Azerbaijani", "az", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bambara", "bm", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bashkir", "ba", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Basque", "eu", SystemLanguage.Basque));
			list.Add(new ISO639Language("Belarusian", "be", SystemLanguage.Belarusian));
			list.Add(new ISO639Language("Bengali, Bangla", "bn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bihari", "bh", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bislama", "bi", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bosnian", "bs", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Breton", "br", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Bulgarian", "bg", SystemLanguage.Bulgarian));
			list.Add(new ISO639Language("Burmese", "my", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Catalan", "ca", SystemLanguage.Catalan));
			list.Add(new ISO639Language("Chamorro", "ch", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Chechen", "ce", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Chichewa, Chewa, Nyanja", "ny", SystemLanguage.Unknown));
			// The single Chinese entry maps only SystemLanguage.Chinese. No entry has a regional
			// code, so a tag like "zh-cn" must be cut to "zh" before FromAlpha2 can find it.
			list.Add(new ISO639Language("Chinese", "zh", SystemLanguage.Chinese));
			list.Add(new ISO639Language("Chuvash", "cv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Cornish", "kw", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Corsican", "co", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Cree", "cr", SystemLanguage.Unknown));
			// Croatian is the only entry given SerboCroatian, so FromLanguage(SerboCroatian)
			// yields "hr". Serbian and Bosnian carry Unknown and are reached only by code.
			list.Add(new ISO639Language("Croatian", "hr", SystemLanguage.SerboCroatian));
			list.Add(new ISO639Language("Czech", "cs", SystemLanguage.Czech));
			list.Add(new ISO639Language("Danish", "da", SystemLanguage.Danish));
			list.Add(new ISO639Language("Divehi, Dhivehi, Maldivian", "dv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Dutch", "nl", SystemLanguage.Dutch));
			list.Add(new ISO639Language("Dzongkha", "dz", SystemLanguage.Unknown));
			list.Add(new ISO639Language("English", "en", SystemLanguage.English));
			list.Add(new ISO639Language("Esperanto", "eo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Estonian", "et", SystemLanguage.Estonian));
			list.Add(new ISO639Language("Ewe", "ee", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Faroese", "fo", SystemLanguage.Faroese));
			list.Add(new ISO639Language("Fijian", "fj", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Finnish", "fi", SystemLanguage.Finnish));
			list.Add(new ISO639Language("French", "fr", SystemLanguage.French));
			list.Add(new ISO639Language("Fula, Fulah, Pulaar, Pular", "ff", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Galician", "gl", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Georgian", "ka", SystemLanguage.Unknown));
			list.Add(new ISO639Language("German", "de", SystemLanguage.German));
			// Names are display text and can hold qualifiers, alternative names and non-ASCII
			// letters, as in Guaraní and Māori below. No lookup reads Name, so editing it does not
			// affect matching, but the source encoding must keep those letters intact.
			list.Add(new ISO639Language("Greek (modern)", "el", SystemLanguage.Greek));
			list.Add(new ISO639Language("Guaraní", "gn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Gujarati", "gu", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Haitian, Haitian Creole", "ht", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Hausa", "ha", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Hebrew (modern)", "he", SystemLanguage.Hebrew));
			list.Add(new ISO639Language("Herero", "hz", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Hindi", "hi", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Hiri Motu", "ho", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Hungarian", "hu", SystemLanguage.Hungarian));
			list.Add(new ISO639Language("Interlingua", "ia", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Indonesian", "id", SystemLanguage.Indonesian));
			list.Add(new ISO639Language("Interlingue", "ie", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Irish", "ga", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Igbo", "ig", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Inupiaq", "ik", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ido", "io", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Icelandic", "is", SystemLanguage.Icelandic));
			list.Add(new ISO639Language("Italian", "it", SystemLanguage.Italian));
			list.Add(new ISO639Language("Inuktitut", "iu", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Japanese", "ja", SystemLanguage.Japanese));
			list.Add(new ISO639Language("Javanese", "jv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kalaallisut, Greenlandic", "kl", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kannada", "kn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kanuri", "kr", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kashmiri", "ks", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kazakh", "kk", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Khmer", "km", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kikuyu, Gikuyu", "ki", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kinyarwanda", "rw", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kyrgyz", "ky", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Komi", "kv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kongo", "kg", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Korean", "ko", SystemLanguage.Korean));
			list.Add(new ISO639Language("Kurdish", "ku", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kwanyama, Kuanyama", "kj", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Latin", "la", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Luxembourgish, Letzeburgesch", "lb", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ganda", "lg", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Limburgish, Limburgan, Limburger", "li", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Lingala", "ln", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Lao", "lo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Lithuanian", "lt", SystemLanguage.Lithuanian));
			list.Add(new ISO639Language("Luba-Katanga", "lu", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Latvian", "lv", SystemLanguage.Latvian));
			list.Add(new ISO639Language("Manx", "gv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Macedonian", "mk", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Malagasy", "mg", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Malay", "ms", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Malayalam", "ml", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Maltese", "mt", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Māori", "mi", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Marathi (Marāṭhī)", "mr", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Marshallese", "mh", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Mongolian", "mn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Nauruan", "na", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Navajo, Navaho", "nv", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Northern Ndebele", "nd", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Nepali", "ne", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ndonga", "ng", SystemLanguage.Unknown));
			// Bokmål and Nynorsk carry Unknown, so FromLanguage(SystemLanguage.Norwegian) returns
			// the generic "no" entry two lines down, while "nb" and "nn" are found only by code.
			list.Add(new ISO639Language("Norwegian Bokmål", "nb", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Norwegian Nynorsk", "nn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Norwegian", "no", SystemLanguage.Norwegian));
			list.Add(new ISO639Language("Nuosu", "ii", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Southern Ndebele", "nr", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Occitan", "oc", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ojibwe, Ojibwa", "oj", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Old Church Slavonic, Church Slavonic, Old Bulgarian", "cu", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Oromo", "om", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Oriya", "or", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ossetian, Ossetic", "os", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Eastern Punjabi, Eastern Panjabi", "pa", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Pāli", "pi", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Persian (Farsi)", "fa", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Polish", "pl", SystemLanguage.Polish));
			list.Add(new ISO639Language("Pashto, Pushto", "ps", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Portuguese", "pt", SystemLanguage.Portuguese));
			list.Add(new ISO639Language("Quechua", "qu", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Romansh", "rm", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Kirundi", "rn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Romanian", "ro", SystemLanguage.Romanian));
			list.Add(new ISO639Language("Russian", "ru", SystemLanguage.Russian));
			list.Add(new ISO639Language("Sanskrit (Saṁskṛta)", "sa", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Sardinian", "sc", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Sindhi", "sd", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Northern Sami", "se", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Samoan", "sm", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Sango", "sg", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Serbian", "sr", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Scottish Gaelic, Gaelic", "gd", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Shona", "sn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Sinhalese, Sinhala", "si", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Slovak", "sk", SystemLanguage.Slovak));
			// The display name reads Slovene while the enum value is Slovenian; only the code and
			// enum value are compared, so the differing wording has no effect on lookups.
			list.Add(new ISO639Language("Slovene", "sl", SystemLanguage.Slovenian));
			list.Add(new ISO639Language("Somali", "so", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Southern Sotho", "st", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Spanish", "es", SystemLanguage.Spanish));
			list.Add(new ISO639Language("Sundanese", "su", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Swahili", "sw", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Swati", "ss", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Swedish", "sv", SystemLanguage.Swedish));
			list.Add(new ISO639Language("Tamil", "ta", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Telugu", "te", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tajik", "tg", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Thai", "th", SystemLanguage.Thai));
			list.Add(new ISO639Language("Tigrinya", "ti", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tibetan Standard, Tibetan, Central", "bo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Turkmen", "tk", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tagalog", "tl", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tswana", "tn", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tonga (Tonga Islands)", "to", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Turkish", "tr", SystemLanguage.Turkish));
			list.Add(new ISO639Language("Tsonga", "ts", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tatar", "tt", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Twi", "tw", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Tahitian", "ty", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Uyghur", "ug", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Ukrainian", "uk", SystemLanguage.Ukrainian));
			list.Add(new ISO639Language("Urdu", "ur", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Uzbek", "uz", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Venda", "ve", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Vietnamese", "vi", SystemLanguage.Vietnamese));
			list.Add(new ISO639Language("Volapük", "vo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Walloon", "wa", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Welsh", "cy", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Wolof", "wo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Western Frisian", "fy", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Xhosa", "xh", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Yiddish", "yi", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Yoruba", "yo", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Zhuang, Chuang", "za", SystemLanguage.Unknown));
			list.Add(new ISO639Language("Zulu", "zu", SystemLanguage.Unknown));
			// Handed back to LanguageList, which stores it in m_languageList for all later
			// lookups.
			return list;
		}
	}
	
	/// <summary>
	/// Read-only record of one table entry: the setters are private and only the constructor
	/// assigns them, so an entry cannot change after it is created.
	/// </summary>
	public class ISO639Language
	{
		/// <summary>
		/// Stores the values as given, without checks; FromAlpha2 compares Alpha2 exactly as
		/// stored, so its casing and length must match what callers pass.
		/// </summary>
		public ISO639Language(string p_name, string p_alpha2, SystemLanguage p_language)
		{
			Name = p_name;
			Alpha2 = p_alpha2;
			Language = p_language;
		}
		
		/// <summary>
		/// English display name, sometimes listing several alternative names separated by commas.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// Lowercase two-letter code as written in the table; this is the key FromAlpha2 compares
		/// against.
		/// </summary>
		public string Alpha2 { get; private set; }
		/// <summary>
		/// Unity language this entry stands for, or Unknown when none is assigned; this is the key
		/// FromLanguage compares against.
		/// </summary>
		public SystemLanguage Language{ get; private set; }
	}
}
