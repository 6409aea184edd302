using UnityEngine;
using System;

namespace SolraRix
{
	/// <summary>
	/// An asset type: instances are created as assets, and values set in the inspector replace the
	/// constructor default.
	/// </summary>
	[Serializable]
	public class LocalisationConfig : ScriptableObject
	{
		/// In form, "en-gb", "en-us", "nl", "zh-cn", etc.
		/// Where the two character ISO 639-1 is "en, nl, zh", preceding the optional ISO 3166 localisation "gb, us", "cn"
		/// http://en.wikipedia.org/wiki/ISO_639-1
		/// http://en.wikipedia.org/wiki/ISO_3166-1_alpha-2
		public string m_defaultLanguage;

		/// In form, "en-gb", "en-us", "nl", "zh-cn", etc.
		public string[] m_supportedLanguages;

		/// <summary>
		/// Only a starting value for new assets; a serialized asset loads its own saved string over
		/// this.
		/// </summary>
		public LocalisationConfig()
		{
			this.m_defaultLanguage = "en";
		}

		/// <summary>
		/// Takes the first two characters, so "en-gb" gives "en". A string shorter than two
		/// characters throws, and null throws too.
		/// </summary>
		public string DefaultLanguageAlpha2 { get { return m_defaultLanguage.Substring(0, 2); } }
		
		/// <summary>
		/// Checks if localisation tag (alpha2) is defined in our supported list.
		/// </summary>
		/// <param name="p_tag">The alpha2 language tag, "en", "zh".</param>
		/// <returns></returns>
		public bool IsTagSupported(string p_tag)
		{
			// Throws when the supported list is null. The match is exact and case-sensitive, so
			// "en" does not match "en-gb".
			for(int i=0; i < m_supportedLanguages.Length;i++)
			{
				if(string.Equals(p_tag, m_supportedLanguages[i]))
				{
					return true;
				}
			}
			return false;
		}
	} 
}
