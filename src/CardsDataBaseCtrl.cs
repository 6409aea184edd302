/*
 * Answers string lookups from the card table: the requested column gets the current country's
 * two-letter suffix, then its game-version variant, before the row is read. Rows are found by a
 * linear search over the table's row names, whose index doubles as the row id. GetCardsList
 * returns card names, optionally filtered by their Pack column.
 */
using System.Collections.Generic;
using Google2u;
using TimesUp;
using SolraRix;
//---------------------------------------------------------
// METHODS
//---------------------------------------------------------
public class CardsDataBaseCtrl : PRIDERELDataBase
{
	//---------------------------------------------------------
	// Constructors:
	public CardsDataBaseCtrl()
	{

	}

	//---------------------------------------------------------
	protected override void OnCountryChanged(ISO3166Country p_country)
	{
	}

    //---------------------------------------------------------
    protected override void OnLanguageChanged(ISO639Language p_language)
	{
	}

    //---------------------------------------------------------
    public override string GetString( string p_stringID, string p_columnID )
    {
        // Retrieve the country variant of the requested column
        p_columnID = string.Format("{0}_{1}",
            p_columnID,
            S_Locate.Instance.CurrentCountry.Alpha2);

        // Get the game version variant of the full column name, so "Nom_ES" becomes "Nom_ES-ca"
        // for a Catalan game. One card row holds a column for each version and country.
        p_columnID = GameVersionSelector.ComputeDBLocalizedColumn(p_columnID);

        // Null here means the table instance is missing or no row name matched; both give null to
        // the caller.
        TUp_CardsRow l_column = GetRow(p_stringID);
        if (l_column != null)
        {
            return l_column.GetStringData(p_columnID);
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                Trace.LogWarning("CardsDataBaseCtrl - row '{0}' introuvable", p_stringID);
            return null;
        }
    }
    
    //---------------------------------------------------------
    public List<string> GetCardsList(params string[] p_params)
    {
        // On recupere la liste des cartes
        TUp_Cards l_cards = TUp_Cards.Instance;
        // Filtering applies only when at least one pack name is given; a null or empty list falls
        // through to the full list.
        if (p_params != null && p_params.Length > 0)
        {
            string[] l_cardsNames         = l_cards.rowNames;
            List<string> l_cardsNamesList = new List<string>();
            for (int l_i = 0; l_i < l_cardsNames.Length; ++l_i)
            {
                // Index l_i is cast to a row id, so rowNames order must match the rowIds enum.
                string l_cardPack = l_cards.GetRow((TUp_Cards.rowIds)l_i).GetStringData("Pack");
                for (int l_j = 0; l_j < p_params.Length; ++l_j)
                {
                    if (string.Equals(l_cardPack, p_params[l_j]))
                    {
                        l_cardsNamesList.Add(l_cardsNames[l_i]);
                        // Stopping at the first matching pack adds a card once even if a pack name
                        // is repeated; matching is exact and case-sensitive.
                        break;
                    }
                }
            }

            return l_cardsNamesList;
        }
        else
        {
            // On copie et renvoie tous les éléments
            return new List<string>(l_cards.rowNames);
        }
    }

    //---------------------------------------------------------
    private TUp_CardsRow GetRow(string p_rowString)
    {
        TUp_Cards l_cards = TUp_Cards.Instance;
        if (l_cards == null)
        {
            if (UnityEngine.Debug.isDebugBuild)
                Trace.LogError("CardsDataBaseCtrl - TUp_Cards.Instance is null");
            return null;
        }

        // Missing or empty rowNames skip the search and give null; names compare exactly.
        if (l_cards.rowNames != null && l_cards.rowNames.Length > 0)
        {
            for (int l_index = 0; l_index < l_cards.rowNames.Length; ++l_index)
            {
                if (string.Equals(p_rowString, l_cards.rowNames[l_index]))
                    return l_cards.GetRow((TUp_Cards.rowIds)l_index);
            }
        }
        return null;
    }
}
