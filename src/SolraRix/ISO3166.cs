/*
 * Holds a table of countries from ISO 3166-1 and looks entries up by two-letter or numeric code.
 * The first read of CountryList calls BuildCollection, keeps the result in m_countryList and
 * returns that same list on every later read. FromAlpha2 and FromNumericCode both go through
 * CountryList, so whichever runs first builds the table. Each then scans from the first row and
 * returns the first row whose code matches, or null if none does. ISO3166Country holds one row,
 * and its values are set only by its constructor. Locate.CurrentLocaleCountryCode returns an
 * uppercase two-letter code, which is the form FromAlpha2 matches.
 */
using System;
using System.Collections.Generic;

namespace SolraRix
{
	/// <summary>
	/// http://en.wikipedia.org/wiki/ISO_3166-1
	/// </summary>
	public static class ISO3166
	{
		/// <summary>
		/// Built on first access and never rebuilt, so every lookup returns the same instances.
		/// The lazy check has no lock, like ISO639.
		/// </summary>
		private static List<ISO3166Country> m_countryList;
		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public static List<ISO3166Country> CountryList { get { if(m_countryList == null) { m_countryList = BuildCollection(); } return m_countryList; } }

		/// <summary>
		/// Returns the entry whose alpha-2 code matches, or null when none does, including for a
		/// null argument.
		/// </summary>
		public static ISO3166Country FromAlpha2(string p_alpha2)
		{
			// The loop reads CountryList on each pass, so the first lookup of the program builds
			// the table here. The search is linear: a code that is not in the table, such as "ZZ",
			// is compared with every row before the method returns null.
			for(int i=0; i<CountryList.Count; i++)
			{
				// Ordinal, case-sensitive comparison: codes are two uppercase letters, so "fr"
				// does not match "FR".
				if(string.Equals(p_alpha2, CountryList[i].Alpha2))
				{
					// Gives back the shared row held by the list, so repeated lookups for the same
					// code return the same object. Its properties have private setters, so a
					// caller cannot change the codes of a row it receives.
					return CountryList[i];
				}
			}
			// Reached for a null, empty, lowercase or unknown code, so callers must test the
			// result for null before reading Name or NumericCode.
			return null;
		}

		/// <summary>
		/// Returns the entry with this numeric code, or null when none has it (0 included).
		/// </summary>
		public static ISO3166Country FromNumericCode(int p_numericCode)
		{
			// Uses the same linear scan as FromAlpha2, keyed on the int. For example, 250 stops at
			// France's row, and 999 runs through every row and falls through to null.
			for(int i=0; i<CountryList.Count; i++)
			{
				// This is plain integer equality, and an int keeps no leading zeros. A code read
				// as text, such as "004", must be parsed to 4 before the call, and it then matches
				// Afghanistan.
				if(p_numericCode == CountryList[i].NumericCode)
				{
					// Returns the first row that matches. If two rows ever held the same number,
					// only the earlier one in the list could be found.
					return CountryList[i];
				}
			}
			// Reached for 0, for any negative value and for any number that no row holds. Callers
			// must handle null here, just as they do for FromAlpha2.
			return null;
		}

		/// <summary>
		/// The ISO 3166-1 table: English short name, alpha-2 code and numeric code, in the order
		/// of the standard's English names. Codes are unique, alpha-2 in uppercase.
		/// </summary>
		private static List<ISO3166Country> BuildCollection()
		{
			// Builds a new list on every call. CountryList calls this method only while
			// m_countryList is null, and it keeps the list this method returns.
			List<ISO3166Country> list = new List<ISO3166Country>();
			// Rows are listed by English name, not by code, so a row's index in the list tells
			// nothing about its codes. The lookups do not depend on the order, because they scan
			// the whole list. There are 249 rows, from Afghanistan to Zimbabwe.
			list.Add(new ISO3166Country("Afghanistan", "AF", 4));
			// Names keep their accented letters, such as Å here and the ô in Côte d'Ivoire. Code
			// that sorts or compares Name values may therefore need a culture-aware comparison
			// rather than an ordinal one.
			list.Add(new ISO3166Country("Åland Islands", "AX", 248));
			list.Add(new ISO3166Country("Albania", "AL", 8));
			list.Add(new ISO3166Country("Algeria", "DZ", 12));
			list.Add(new ISO3166Country("American Samoa", "AS", 16));
			list.Add(new ISO3166Country("Andorra", "AD", 20));
			list.Add(new ISO3166Country("Angola", "AO", 24));
			list.Add(new ISO3166Country("Anguilla", "AI", 660));
			list.Add(new ISO3166Country("Antarctica", "AQ", 10));
			list.Add(new ISO3166Country("Antigua and Barbuda", "AG", 28));
			list.Add(new ISO3166Country("Argentina", "AR", 32));
			list.Add(new ISO3166Country("Armenia", "AM", 51));
			list.Add(new ISO3166Country("Aruba", "AW", 533));
			list.Add(new ISO3166Country("Australia", "AU", 36));
			list.Add(new ISO3166Country("Austria", "AT", 40));
			list.Add(new ISO3166Country("Azerbaijan", "AZ", 31));
			list.Add(new ISO3166Country("Bahamas", "BS", 44));
			list.Add(new ISO3166Country("Bahrain", "BH", 48));
			list.Add(new ISO3166Country("Bangladesh", "BD", 50));
			list.Add(new ISO3166Country("Barbados", "BB", 52));
			list.Add(new ISO3166Country("Belarus", "BY", 112));
			list.Add(new ISO3166Country("Belgium", "BE", 56));
			list.Add(new ISO3166Country("Belize", "BZ", 84));
			list.Add(new ISO3166Country("Benin", "BJ", 204));
			list.Add(new ISO3166Country("Bermuda", "BM", 60));
			list.Add(new ISO3166Country("Bhutan", "BT", 64));
			list.Add(new ISO3166Country("Bolivia (Plurinational State of)", "BO", 68));
			list.Add(new ISO3166Country("Bonaire, Sint Eustatius and Saba", "BQ", 535));
			list.Add(new ISO3166Country("Bosnia and Herzegovina", "BA", 70));
			list.Add(new ISO3166Country("Botswana", "BW", 72));
			list.Add(new ISO3166Country("Bouvet Island", "BV", 74));
			list.Add(new ISO3166Country("Brazil", "BR", 76));
			// The two-letter code does not have to follow the name's initials. Here the code is
			// "IO", and Cambodia below uses "KH". A code therefore cannot be derived from Name; it
			// must be read from the row.
			list.Add(new ISO3166Country("British Indian Ocean Territory", "IO", 86));
			list.Add(new ISO3166Country("Brunei Darussalam", "BN", 96));
			list.Add(new ISO3166Country("Bulgaria", "BG", 100));
			list.Add(new ISO3166Country("Burkina Faso", "BF", 854));
			list.Add(new ISO3166Country("Burundi", "BI", 108));
			list.Add(new ISO3166Country("Cabo Verde", "CV", 132));
			list.Add(new ISO3166Country("Cambodia", "KH", 116));
			list.Add(new ISO3166Country("Cameroon", "CM", 120));
			list.Add(new ISO3166Country("Canada", "CA", 124));
			list.Add(new ISO3166Country("Cayman Islands", "KY", 136));
			list.Add(new ISO3166Country("Central African Republic", "CF", 140));
			list.Add(new ISO3166Country("Chad", "TD", 148));
			list.Add(new ISO3166Country("Chile", "CL", 152));
			list.Add(new ISO3166Country("China", "CN", 156));
			list.Add(new ISO3166Country("Christmas Island", "CX", 162));
			list.Add(new ISO3166Country("Cocos (Keeling) Islands", "CC", 166));
			list.Add(new ISO3166Country("Colombia", "CO", 170));
			list.Add(new ISO3166Country("Comoros", "KM", 174));
			list.Add(new ISO3166Country("Congo", "CG", 178));
			list.Add(new ISO3166Country("Congo, Democratic Republic of the", "CD", 180));
			list.Add(new ISO3166Country("Cook Islands", "CK", 184));
			list.Add(new ISO3166Country("Costa Rica", "CR", 188));
			list.Add(new ISO3166Country("Côte d'Ivoire", "CI", 384));
			list.Add(new ISO3166Country("Croatia", "HR", 191));
			list.Add(new ISO3166Country("Cuba", "CU", 192));
			list.Add(new ISO3166Country("Curaçao", "CW", 531));
			list.Add(new ISO3166Country("Cyprus", "CY", 196));
			list.Add(new ISO3166Country("Czechia", "CZ", 203));
			list.Add(new ISO3166Country("Denmark", "DK", 208));
			list.Add(new ISO3166Country("Djibouti", "DJ", 262));
			list.Add(new ISO3166Country("Dominica", "DM", 212));
			list.Add(new ISO3166Country("Dominican Republic", "DO", 214));
			list.Add(new ISO3166Country("Ecuador", "EC", 218));
			list.Add(new ISO3166Country("Egypt", "EG", 818));
			list.Add(new ISO3166Country("El Salvador", "SV", 222));
			list.Add(new ISO3166Country("Equatorial Guinea", "GQ", 226));
			list.Add(new ISO3166Country("Eritrea", "ER", 232));
			list.Add(new ISO3166Country("Estonia", "EE", 233));
			list.Add(new ISO3166Country("Eswatini", "SZ", 748));
			list.Add(new ISO3166Country("Ethiopia", "ET", 231));
			list.Add(new ISO3166Country("Falkland Islands (Malvinas)", "FK", 238));
			list.Add(new ISO3166Country("Faroe Islands", "FO", 234));
			list.Add(new ISO3166Country("Fiji", "FJ", 242));
			list.Add(new ISO3166Country("Finland", "FI", 246));
			list.Add(new ISO3166Country("France", "FR", 250));
			list.Add(new ISO3166Country("French Guiana", "GF", 254));
			list.Add(new ISO3166Country("French Polynesia", "PF", 258));
			list.Add(new ISO3166Country("French Southern Territories", "TF", 260));
			list.Add(new ISO3166Country("Gabon", "GA", 266));
			list.Add(new ISO3166Country("Gambia", "GM", 270));
			list.Add(new ISO3166Country("Georgia", "GE", 268));
			// Germany uses "DE". For a de-DE culture, Locate.CurrentLocaleCountryCode returns
			// "DE", and FromAlpha2 then finds this row.
			list.Add(new ISO3166Country("Germany", "DE", 276));
			list.Add(new ISO3166Country("Ghana", "GH", 288));
			list.Add(new ISO3166Country("Gibraltar", "GI", 292));
			list.Add(new ISO3166Country("Greece", "GR", 300));
			list.Add(new ISO3166Country("Greenland", "GL", 304));
			list.Add(new ISO3166Country("Grenada", "GD", 308));
			list.Add(new ISO3166Country("Guadeloupe", "GP", 312));
			list.Add(new ISO3166Country("Guam", "GU", 316));
			list.Add(new ISO3166Country("Guatemala", "GT", 320));
			list.Add(new ISO3166Country("Guernsey", "GG", 831));
			list.Add(new ISO3166Country("Guinea", "GN", 324));
			list.Add(new ISO3166Country("Guinea-Bissau", "GW", 624));
			list.Add(new ISO3166Country("Guyana", "GY", 328));
			list.Add(new ISO3166Country("Haiti", "HT", 332));
			list.Add(new ISO3166Country("Heard Island and McDonald Islands", "HM", 334));
			list.Add(new ISO3166Country("Holy See", "VA", 336));
			list.Add(new ISO3166Country("Honduras", "HN", 340));
			list.Add(new ISO3166Country("Hong Kong", "HK", 344));
			list.Add(new ISO3166Country("Hungary", "HU", 348));
			list.Add(new ISO3166Country("Iceland", "IS", 352));
			list.Add(new ISO3166Country("India", "IN", 356));
			list.Add(new ISO3166Country("Indonesia", "ID", 360));
			list.Add(new ISO3166Country("Iran (Islamic Republic of)", "IR", 364));
			list.Add(new ISO3166Country("Iraq", "IQ", 368));
			list.Add(new ISO3166Country("Ireland", "IE", 372));
			list.Add(new ISO3166Country("Isle of Man", "IM", 833));
			list.Add(new ISO3166Country("Israel", "IL", 376));
			list.Add(new ISO3166Country("Italy", "IT", 380));
			list.Add(new ISO3166Country("Jamaica", "JM", 388));
			list.Add(new ISO3166Country("Japan", "JP", 392));
			list.Add(new ISO3166Country("Jersey", "JE", 832));
			list.Add(new ISO3166Country("Jordan", "JO", 400));
			list.Add(new ISO3166Country("Kazakhstan", "KZ", 398));
			list.Add(new ISO3166Country("Kenya", "KE", 404));
			list.Add(new ISO3166Country("Kiribati", "KI", 296));
			list.Add(new ISO3166Country("Korea (Democratic People's Republic of)", "KP", 408));
			list.Add(new ISO3166Country("Korea, Republic of", "KR", 410));
			list.Add(new ISO3166Country("Kuwait", "KW", 414));
			list.Add(new ISO3166Country("Kyrgyzstan", "KG", 417));
			list.Add(new ISO3166Country("Lao People's Democratic Republic", "LA", 418));
			list.Add(new ISO3166Country("Latvia", "LV", 428));
			list.Add(new ISO3166Country("Lebanon", "LB", 422));
			list.Add(new ISO3166Country("Lesotho", "LS", 426));
			list.Add(new ISO3166Country("Liberia", "LR", 430));
			list.Add(new ISO3166Country("Libya", "LY", 434));
			list.Add(new ISO3166Country("Liechtenstein", "LI", 438));
			list.Add(new ISO3166Country("Lithuania", "LT", 440));
			list.Add(new ISO3166Country("Luxembourg", "LU", 442));
			list.Add(new ISO3166Country("Macao", "MO", 446));
			list.Add(new ISO3166Country("Madagascar", "MG", 450));
			list.Add(new ISO3166Country("Malawi", "MW", 454));
			list.Add(new ISO3166Country("Malaysia", "MY", 458));
			list.Add(new ISO3166Country("Maldives", "MV", 462));
			list.Add(new ISO3166Country("Mali", "ML", 466));
			list.Add(new ISO3166Country("Malta", "MT", 470));
			list.Add(new ISO3166Country("Marshall Islands", "MH", 584));
			list.Add(new ISO3166Country("Martinique", "MQ", 474));
			list.Add(new ISO3166Country("Mauritania", "MR", 478));
			list.Add(new ISO3166Country("Mauritius", "MU", 480));
			list.Add(new ISO3166Country("Mayotte", "YT", 175));
			list.Add(new ISO3166Country("Mexico", "MX", 484));
			list.Add(new ISO3166Country("Micronesia (Federated States of)", "FM", 583));
			list.Add(new ISO3166Country("Moldova, Republic of", "MD", 498));
			list.Add(new ISO3166Country("Monaco", "MC", 492));
			list.Add(new ISO3166Country("Mongolia", "MN", 496));
			list.Add(new ISO3166Country("Montenegro", "ME", 499));
			list.Add(new ISO3166Country("Montserrat", "MS", 500));
			list.Add(new ISO3166Country("Morocco", "MA", 504));
			list.Add(new ISO3166Country("Mozambique", "MZ", 508));
			list.Add(new ISO3166Country("Myanmar", "MM", 104));
			list.Add(new ISO3166Country("Namibia", "NA", 516));
			list.Add(new ISO3166Country("Nauru", "NR", 520));
			list.Add(new ISO3166Country("Nepal", "NP", 524));
			list.Add(new ISO3166Country("Netherlands", "NL", 528));
			list.Add(new ISO3166Country("New Caledonia", "NC", 540));
			list.Add(new ISO3166Country("New Zealand", "NZ", 554));
			list.Add(new ISO3166Country("Nicaragua", "NI", 558));
			list.Add(new ISO3166Country("Niger", "NE", 562));
			list.Add(new ISO3166Country("Nigeria", "NG", 566));
			list.Add(new ISO3166Country("Niue", "NU", 570));
			list.Add(new ISO3166Country("Norfolk Island", "NF", 574));
			list.Add(new ISO3166Country("North Macedonia", "MK", 807));
			list.Add(new ISO3166Country("Northern Mariana Islands", "MP", 580));
			list.Add(new ISO3166Country("Norway", "NO", 578));
			list.Add(new ISO3166Country("Oman", "OM", 512));
			list.Add(new ISO3166Country("Pakistan", "PK", 586));
			list.Add(new ISO3166Country("Palau", "PW", 585));
			list.Add(new ISO3166Country("Palestine, State of", "PS", 275));
			list.Add(new ISO3166Country("Panama", "PA", 591));
			list.Add(new ISO3166Country("Papua New Guinea", "PG", 598));
			list.Add(new ISO3166Country("Paraguay", "PY", 600));
			list.Add(new ISO3166Country("Peru", "PE", 604));
			list.Add(new ISO3166Country("Philippines", "PH", 608));
			list.Add(new ISO3166Country("Pitcairn", "PN", 612));
			list.Add(new ISO3166Country("Poland", "PL", 616));
			list.Add(new ISO3166Country("Portugal", "PT", 620));
			list.Add(new ISO3166Country("Puerto Rico", "PR", 630));
			list.Add(new ISO3166Country("Qatar", "QA", 634));
			list.Add(new ISO3166Country("Réunion", "RE", 638));
			list.Add(new ISO3166Country("Romania", "RO", 642));
			list.Add(new ISO3166Country("Russian Federation", "RU", 643));
			list.Add(new ISO3166Country("Rwanda", "RW", 646));
			list.Add(new ISO3166Country("Saint Barthélemy", "BL", 652));
			list.Add(new ISO3166Country("Saint Helena, Ascension and Tristan da Cunha", "SH", 654));
			list.Add(new ISO3166Country("Saint Kitts and Nevis", "KN", 659));
			list.Add(new ISO3166Country("Saint Lucia", "LC", 662));
			list.Add(new ISO3166Country("Saint Martin (French part)", "MF", 663));
			list.Add(new ISO3166Country("Saint Pierre and Miquelon", "PM", 666));
			list.Add(new ISO3166Country("Saint Vincent and the Grenadines", "VC", 670));
			list.Add(new ISO3166Country("Samoa", "WS", 882));
			list.Add(new ISO3166Country("San Marino", "SM", 674));
			list.Add(new ISO3166Country("Sao Tome and Principe", "ST", 678));
			list.Add(new ISO3166Country("Saudi Arabia", "SA", 682));
			list.Add(new ISO3166Country("Senegal", "SN", 686));
			list.Add(new ISO3166Country("Serbia", "RS", 688));
			list.Add(new ISO3166Country("Seychelles", "SC", 690));
			list.Add(new ISO3166Country("Sierra Leone", "SL", 694));
			list.Add(new ISO3166Country("Singapore", "SG", 702));
			list.Add(new ISO3166Country("Sint Maarten (Dutch part)", "SX", 534));
			list.Add(new ISO3166Country("Slovakia", "SK", 703));
			list.Add(new ISO3166Country("Slovenia", "SI", 705));
			list.Add(new ISO3166Country("Solomon Islands", "SB", 90));
			list.Add(new ISO3166Country("Somalia", "SO", 706));
			list.Add(new ISO3166Country("South Africa", "ZA", 710));
			list.Add(new ISO3166Country("South Georgia and the South Sandwich Islands", "GS", 239));
			list.Add(new ISO3166Country("South Sudan", "SS", 728));
			list.Add(new ISO3166Country("Spain", "ES", 724));
			list.Add(new ISO3166Country("Sri Lanka", "LK", 144));
			list.Add(new ISO3166Country("Sudan", "SD", 729));
			list.Add(new ISO3166Country("Suriname", "SR", 740));
			list.Add(new ISO3166Country("Svalbard and Jan Mayen", "SJ", 744));
			list.Add(new ISO3166Country("Sweden", "SE", 752));
			list.Add(new ISO3166Country("Switzerland", "CH", 756));
			list.Add(new ISO3166Country("Syrian Arab Republic", "SY", 760));
			list.Add(new ISO3166Country("Taiwan, Province of China", "TW", 158));
			list.Add(new ISO3166Country("Tajikistan", "TJ", 762));
			list.Add(new ISO3166Country("Tanzania, United Republic of", "TZ", 834));
			list.Add(new ISO3166Country("Thailand", "TH", 764));
			list.Add(new ISO3166Country("Timor-Leste", "TL", 626));
			list.Add(new ISO3166Country("Togo", "TG", 768));
			list.Add(new ISO3166Country("Tokelau", "TK", 772));
			list.Add(new ISO3166Country("Tonga", "TO", 776));
			list.Add(new ISO3166Country("Trinidad and Tobago", "TT", 780));
			list.Add(new ISO3166Country("Tunisia", "TN", 788));
			list.Add(new ISO3166Country("Türkiye", "TR", 792));
			list.Add(new ISO3166Country("Turkmenistan", "TM", 795));
			list.Add(new ISO3166Country("Turks and Caicos Islands", "TC", 796));
			list.Add(new ISO3166Country("Tuvalu", "TV", 798));
			list.Add(new ISO3166Country("Uganda", "UG", 800));
			list.Add(new ISO3166Country("Ukraine", "UA", 804));
			list.Add(new ISO3166Country("United Arab Emirates", "AE", 784));
			// This row's two-letter code is "GB". A lookup with "UK" finds no row and returns
			// null.
			list.Add(new ISO3166Country("United Kingdom of Great Britain and Northern Ireland", "GB", 826));
			// The United States row has alpha-2 "US" and numeric 840. An en-US culture passed
			// through Locate gives "US", which matches this row.
			list.Add(new ISO3166Country("United States of America", "US", 840));
			list.Add(new ISO3166Country("United States Minor Outlying Islands", "UM", 581));
			list.Add(new ISO3166Country("Uruguay", "UY", 858));
			list.Add(new ISO3166Country("Uzbekistan", "UZ", 860));
			list.Add(new ISO3166Country("Vanuatu", "VU", 548));
			list.Add(new ISO3166Country("Venezuela (Bolivarian Republic of)", "VE", 862));
			list.Add(new ISO3166Country("Viet Nam", "VN", 704));
			list.Add(new ISO3166Country("Virgin Islands (British)", "VG", 92));
			list.Add(new ISO3166Country("Virgin Islands (U.S.)", "VI", 850));
			list.Add(new ISO3166Country("Wallis and Futuna", "WF", 876));
			list.Add(new ISO3166Country("Western Sahara", "EH", 732));
			list.Add(new ISO3166Country("Yemen", "YE", 887));
			list.Add(new ISO3166Country("Zambia", "ZM", 894));
			list.Add(new ISO3166Country("Zimbabwe", "ZW", 716));
			// CountryList stores this list and hands out the same list from then on. Nothing in
			// this class adds or removes rows afterwards, so its Count stays at 249 unless a
			// caller changes the list it was given.
			return list;
		}
	}

	/// <summary>
	/// One immutable row of the table: a display name, a two-letter code and a numeric code.
	/// </summary>
	public class ISO3166Country
	{
		/// <summary>
		/// No check is made on the codes; they are stored as given and must match lookups exactly.
		/// </summary>
		public ISO3166Country(string p_name, string p_alpha2, int p_numericCode)
		{
			// The constructor only assigns its arguments, so a null name or code is accepted as
			// given. No row in the table has a null Alpha2, and that is why FromAlpha2(null) finds
			// nothing: string.Equals(null, null) would be true if such a row existed.
			Name = p_name;
			Alpha2 = p_alpha2;
			NumericCode = p_numericCode;
		}

		/// <summary>
		/// Name is used only for display. No method here searches by name, so a name can be changed
		/// without affecting either lookup.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// FromAlpha2 compares this value ordinally. The codes in the table are two uppercase
		/// letters, so callers must pass codes in the same case to get a match.
		/// </summary>
		public string Alpha2 { get; private set; }
		/// <summary>
		/// FromNumericCode compares this value with ==. The table holds each value as a plain int,
		/// with 4 for Afghanistan and 10 for Antarctica.
		/// </summary>
		public int NumericCode { get; private set; }
	}
}
