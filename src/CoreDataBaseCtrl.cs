/*
 * Answers string lookups from the core table, turning the requested column into its game-version
 * variant before reading the row; unlike the card table, no country suffix is added first. Rows
 * are found by a linear search over the row names, the index serving as row id.
 */
using Google2u;
using SolraRix;

//---------------------------------------------------------
// METHODS
//---------------------------------------------------------
public class CoreDataBaseCtrl : PRIDERELDataBase
{
	//---------------------------------------------------------
	// Constructors:
	public CoreDataBaseCtrl()
	{

	}

    private void Awake()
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
        // Get the country/game version variant of the requested column
        p_columnID = GameVersionSelector.ComputeDBLocalizedColumn(p_columnID);

        // A null row means the table instance is missing or no row name matched; the caller gets
        // null either way.
        TUp_CoreRow l_column = GetRow(p_stringID);
        if (l_column != null)
        {
            return l_column.GetStringData(p_columnID);
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                Trace.LogWarning("CoreDataBaseCtrl - row '{0}' introuvable", p_stringID);
            return null;
        }
    }

    //---------------------------------------------------------
    private TUp_CoreRow GetRow(string p_rowString)
    {
        TUp_Core l_core = TUp_Core.Instance;
        if (l_core == null)
        {
            if (UnityEngine.Debug.isDebugBuild)
                Trace.LogError("CoreDataBaseCtrl - TUp_Core.Instance is null");
            return null;
        }

        if (l_core.rowNames != null && l_core.rowNames.Length > 0)
        {
            for (int l_index = 0; l_index < l_core.rowNames.Length; ++l_index)
            {
                // Exact, case-sensitive match; the index cast assumes rowNames follows the rowIds
                // enum order.
                if (string.Equals(p_rowString, l_core.rowNames[l_index]))
                    return l_core.GetRow((TUp_Core.rowIds)l_index);
            }
        }
        return null;
    }
}
