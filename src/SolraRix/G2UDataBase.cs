/*
 * Reads one cell from a Google2u database: it fetches the row by its string key, then the string
 * stored under the column ID. A null database or a missing row returns null and logs an error in
 * debug builds. Otherwise the cell value is returned as is and traced in debug builds.
 */
using Google2u;

using UnityEngine;

namespace SolraRix
{
   public class G2UDataBase
   {
      #region Static Attributes
      private static string k_tag = "PRIDEREL-G2UDataBase";
      #endregion

      #region Constructors
      public G2UDataBase() { }
      #endregion

      #region Methods
      #region Static Methods
      public static string GetString(IGoogle2uDB p_g2uDB, string p_rowString, string p_colID)
      {
         if (p_g2uDB == null)
         {
            if (Debug.isDebugBuild) Trace.TLogError(k_tag, "Unable to get string from a null database");
            return null;
         }

         // get the right row according to index
         IGoogle2uRow lRowGen = p_g2uDB.GetGenRow(p_rowString);
         if (lRowGen == null)
         {
            if (Debug.isDebugBuild) Trace.TLogError(k_tag, "Row '{0}' don't exist in '{1}' database'", p_rowString, p_g2uDB.GetType().ToString());
            return null;
         }

         string lValue = lRowGen.GetStringData(p_colID);

         if (Debug.isDebugBuild) Trace.TLog(k_tag, "GetString [DB: '{0}' | Row: '{1}' | Col: '{2}']->'{3}'", p_g2uDB.GetType().ToString(), p_rowString, p_colID, lValue);

         return lValue;
      }
      #endregion
      #endregion
   }
}
