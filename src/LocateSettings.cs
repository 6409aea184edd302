/*
 * Holds a country code number and two strings, a language code and a font pack name, all set by
 * the constructor or public properties.
 */
using System;
using UnityEngine;

[Serializable]
class LocateSettings
{
	public LocateSettings(int p_countryCode, string p_languageISO2, string p_fontPackName)
	{
		this.CountryCode = p_countryCode;
		this.LanguageISO2 = p_languageISO2;
		this.FontPackName = p_fontPackName;
	}

	public int CountryCode { get; set; }
	public string LanguageISO2 { get; set; }
	public string FontPackName { get; set; }
}
