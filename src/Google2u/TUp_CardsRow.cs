/*
 * Holds one card row as trimmed text columns: a pack, a card type, and a name and bio pair for
 * each of eleven language codes. The constructor fills every field once. Columns can then be read
 * in three ways: by position through the indexer or GetStringDataByIndex, by column ID through
 * GetStringData, or all together through ToString. The positional order, the Length count and the
 * column-ID labels follow the same field sequence, so a change to one needs the same change in the
 * others.
 */
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Marking the class serializable lets Unity serialize its public string fields along with
	/// whatever object holds the row.
	/// </summary>
	[System.Serializable]
	public class TUp_CardsRow : IGoogle2uRow
	{	
		/// <summary>
		/// Field order sets the positions read by GetStringDataByIndex: _Pack is 0, _Card_Type is
		/// 1, and each language's Nom and Bio pair takes the next two slots, ending with _Bio_DE at
		/// 23.
		/// </summary>
		public string _Pack;
		public string _Card_Type;
		public string _Nom_FR;
		public string _Bio_FR;
		public string _Nom_GR;
		public string _Bio_GR;
		public string _Nom_PL;
		public string _Bio_PL;
		public string _Nom_IT;
		public string _Bio_IT;
		public string _Nom_NL;
		public string _Bio_NL;
		public string _Nom_ES;
		public string _Bio_ES;
		public string _Nom_ES_ca;
		public string _Bio_ES_ca;
		public string _Nom_CA;
		public string _Bio_CA;
		public string _Nom_GB;
		public string _Bio_GB;
		public string _Nom_CZ;
		public string _Bio_CZ;
		public string _Nom_DE;
		public string _Bio_DE;

		/// <summary>
		/// Each argument is trimmed before it is stored, so "  Base " becomes "Base". Every
		/// argument must be non-null, because calling Trim on a null string throws a
		/// NullReferenceException.
		/// </summary>
		public TUp_CardsRow(string __Card_ID, string __Pack, string __Card_Type, string __Nom_FR, string __Bio_FR, string __Nom_GR, string __Bio_GR, string __Nom_PL, string __Bio_PL, string __Nom_IT, string __Bio_IT, string __Nom_NL, string __Bio_NL, string __Nom_ES, string __Bio_ES, string __Nom_ES_ca, string __Bio_ES_ca, string __Nom_CA, string __Bio_CA, string __Nom_GB, string __Bio_GB, string __Nom_CZ, string __Bio_CZ, string __Nom_DE, string __Bio_DE)
		{
			_Pack = __Pack.Trim();
			_Card_Type = __Card_Type.Trim();
			_Nom_FR = __Nom_FR.Trim();
			_Bio_FR = __Bio_FR.Trim();
			_Nom_GR = __Nom_GR.Trim();
			_Bio_GR = __Bio_GR.Trim();
			_Nom_PL = __Nom_PL.Trim();
			_Bio_PL = __Bio_PL.Trim();
			_Nom_IT = __Nom_IT.Trim();
			_Bio_IT = __Bio_IT.Trim();
			_Nom_NL = __Nom_NL.Trim();
			_Bio_NL = __Bio_NL.Trim();
			_Nom_ES = __Nom_ES.Trim();
			_Bio_ES = __Bio_ES.Trim();
			_Nom_ES_ca = __Nom_ES_ca.Trim();
			_Bio_ES_ca = __Bio_ES_ca.Trim();
			_Nom_CA = __Nom_CA.Trim();
			_Bio_CA = __Bio_CA.Trim();
			_Nom_GB = __Nom_GB.Trim();
			_Bio_GB = __Bio_GB.Trim();
			_Nom_CZ = __Nom_CZ.Trim();
			_Bio_CZ = __Bio_CZ.Trim();
			_Nom_DE = __Nom_DE.Trim();
			_Bio_DE = __Bio_DE.Trim();
		}

		/// <summary>
		/// Reports a fixed 24, the number of positions GetStringDataByIndex answers, so a loop from
		/// 0 to Length - 1 reads every column once.
		/// </summary>
		public int Length
		{
			get { return 24; }
		}

		/// <summary>
		/// Read-only positional access that hands the index straight to GetStringDataByIndex, so it
		/// shares that method's out-of-range behaviour.
		/// </summary>
		public string this[int i] {
			get { return GetStringDataByIndex(i); }
		}

		public string GetStringDataByIndex(int index)
		{
			// Starts as the empty string so that an index outside 0 to 23, such as -1 or 24,
			// returns "" instead of throwing.
			string v = string.Empty;

			switch(index)
			{
			case 0:
				v = _Pack;
				break;
			case 1:
				v = _Card_Type;
				break;
			case 2:
				v = _Nom_FR;
				break;
			case 3:
				v = _Bio_FR;
				break;
			case 4:
				v = _Nom_GR;
				break;
			case 5:
				v = _Bio_GR;
				break;
			case 6:
				v = _Nom_PL;
				break;
			case 7:
				v = _Bio_PL;
				break;
			case 8:
				v = _Nom_IT;
				break;
			case 9:
				v = _Bio_IT;
				break;
			case 10:
				v = _Nom_NL;
				break;
			case 11:
				v = _Bio_NL;
				break;
			case 12:
				v = _Nom_ES;
				break;
			case 13:
				v = _Bio_ES;
				break;
			case 14:
				v = _Nom_ES_ca;
				break;
			case 15:
				v = _Bio_ES_ca;
				break;
			case 16:
				v = _Nom_CA;
				break;
			case 17:
				v = _Bio_CA;
				break;
			case 18:
				v = _Nom_GB;
				break;
			case 19:
				v = _Bio_GB;
				break;
			case 20:
				v = _Nom_CZ;
				break;
			case 21:
				v = _Bio_CZ;
				break;
			case 22:
				v = _Nom_DE;
				break;
			case 23:
				v = _Bio_DE;
				break;
			}

			return v;
		}
		
		public string GetStringData(string colID)
		{
			string v = string.Empty;

			// Matching is exact and case-sensitive. The Spanish variant columns use a hyphen in
			// their IDs ("Nom_ES-ca", "Bio_ES-ca") even though the fields use an underscore, and
			// any unmatched ID, "nom_fr" for example, returns the empty string.
			switch(colID)
			{
			case "Pack":
				v = _Pack;
				break;
			case "Card_Type":
				v = _Card_Type;
				break;
			case "Nom_FR":
				v = _Nom_FR;
				break;
			case "Bio_FR":
				v = _Bio_FR;
				break;
			case "Nom_GR":
				v = _Nom_GR;
				break;
			case "Bio_GR":
				v = _Bio_GR;
				break;
			case "Nom_PL":
				v = _Nom_PL;
				break;
			case "Bio_PL":
				v = _Bio_PL;
				break;
			case "Nom_IT":
				v = _Nom_IT;
				break;
			case "Bio_IT":
				v = _Bio_IT;
				break;
			case "Nom_NL":
				v = _Nom_NL;
				break;
			case "Bio_NL":
				v = _Bio_NL;
				break;
			case "Nom_ES":
				v = _Nom_ES;
				break;
			case "Bio_ES":
				v = _Bio_ES;
				break;
			case "Nom_ES-ca":
				v = _Nom_ES_ca;
				break;
			case "Bio_ES-ca":
				v = _Bio_ES_ca;
				break;
			case "Nom_CA":
				v = _Nom_CA;
				break;
			case "Bio_CA":
				v = _Bio_CA;
				break;
			case "Nom_GB":
				v = _Nom_GB;
				break;
			case "Bio_GB":
				v = _Bio_GB;
				break;
			case "Nom_CZ":
				v = _Nom_CZ;
				break;
			case "Bio_CZ":
				v = _Bio_CZ;
				break;
			case "Nom_DE":
				v = _Nom_DE;
				break;
			case "Bio_DE":
				v = _Bio_DE;
				break;
			}

			return v;
		}
		
		public override string ToString()
		{
			// Joins every column as "{Label : value} " in field order, using the same hyphenated
			// labels as GetStringData. The result therefore looks like "{Pack : A} {Card_Type : B}
			// ..." and ends with a trailing space.
			string s = string.Empty;

			s += "{Pack : " + _Pack + "} ";
			s += "{Card_Type : " + _Card_Type + "} ";
			s += "{Nom_FR : " + _Nom_FR + "} ";
			s += "{Bio_FR : " + _Bio_FR + "} ";
			s += "{Nom_GR : " + _Nom_GR + "} ";
			s += "{Bio_GR : " + _Bio_GR + "} ";
			s += "{Nom_PL : " + _Nom_PL + "} ";
			s += "{Bio_PL : " + _Bio_PL + "} ";
			s += "{Nom_IT : " + _Nom_IT + "} ";
			s += "{Bio_IT : " + _Bio_IT + "} ";
			s += "{Nom_NL : " + _Nom_NL + "} ";
			s += "{Bio_NL : " + _Bio_NL + "} ";
			s += "{Nom_ES : " + _Nom_ES + "} ";
			s += "{Bio_ES : " + _Bio_ES + "} ";
			s += "{Nom_ES-ca : " + _Nom_ES_ca + "} ";
			s += "{Bio_ES-ca : " + _Bio_ES_ca + "} ";
			s += "{Nom_CA : " + _Nom_CA + "} ";
			s += "{Bio_CA : " + _Bio_CA + "} ";
			s += "{Nom_GB : " + _Nom_GB + "} ";
			s += "{Bio_GB : " + _Bio_GB + "} ";
			s += "{Nom_CZ : " + _Nom_CZ + "} ";
			s += "{Bio_CZ : " + _Bio_CZ + "} ";
			s += "{Nom_DE : " + _Nom_DE + "} ";
			s += "{Bio_DE : " + _Bio_DE + "} ";

			return s;
		}
	}
}
