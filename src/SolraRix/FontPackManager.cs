using UnityEngine;

namespace SolraRix
{
   /// <summary>
   /// Static class that helps to manager collections of FontPacks and retrieve them from country or language.
   /// </summary>
   public static class FontPackManager
   {
      #region Attributes
      /// <summary>
      /// Tag used for debug traces.
      /// </summary>
      private static string k_tag = "PRIDEREL-FontPackManager";

      /// <summary>
      /// Cached collection of FontPacks.
      /// </summary>
      private static FontPack[] m_fontPacks = null;
      #endregion

      #region Methods
      #region Accessors
      /// <summary>
      /// Get the associated FontPack for the given ISO information.
      /// </summary>
      /// <param name="p_language">ISO Language</param>
      /// <param name="p_Country">Optionnal ISO Country</param>
      /// <returns></returns>
      public static FontPack FromISO(ISO639Language p_language, ISO3166Country p_Country = null)
      {
         // The language-country tag is tried first, so a pack tagged "pt-BR" wins over one tagged
         // "pt". On a miss, the lookup falls back to the language alone.
         if (p_Country != null)
         {
            string lTag = string.Format("{0}-{1}", p_language.Alpha2, p_Country.Alpha2);

            FontPack lFontPack = FromTag(lTag);
            if (lFontPack != null) return lFontPack;

            if (Debug.isDebugBuild) Trace.TLog(k_tag, "Unable to find FontPack for '{0}'. Trying for generique {1}", lTag, p_language.Alpha2);
         }

         return FromTag(p_language.Alpha2);
      }

      /// <summary>
      /// Get th associated FontPack for the given tag.
      /// </summary>
      /// <param name="p_tag"></param>
      /// <returns></returns>
      public static FontPack FromTag(string p_tag)
      {
         // Returns the first pack, in load order, that supports the tag, or null when none does.
         // The first access builds the collection.
         for (int i = 0; i < FontPacks.Length; ++i)
         {
            if (FontPacks[i].IsTagSupported(p_tag)) 
               return FontPacks[i];
         }
         return null;
      }

      /// <summary>
      /// Matches Name exactly (ordinal, case-sensitive). The first match wins, and null is returned
      /// when nothing matches.
      /// </summary>
      public static FontPack FromFontPackName(string p_fontPackName)
      {
         for (int i = 0; i < FontPacks.Length; ++i)
         {
            if (string.Equals(p_fontPackName, FontPacks[i].Name))
               return FontPacks[i];
         }
         return null;
      }
      #endregion

      #region Workflow
      /// <summary>
      /// Builds the collection from the FontPacks found in the resources.
      /// </summary>
      private static FontPack[] BuildCollection()
      {
         // Loads every FontPack asset under a "FontPack" folder inside any Resources folder.
         FontPack[] lFontPacks = Resources.LoadAll<FontPack>("FontPack/");

         if (Debug.isDebugBuild)
         {
            if (lFontPacks == null)
            {
               Trace.TLogWarning(k_tag, "FontPack collection failed to build, no FontPack found in the project.");
            }
            else
            {
               Trace.TLog(k_tag, "FontPack collection succesfully build from {0} FontPacks.", lFontPacks.Length);
               for (int i = 0; i < lFontPacks.Length; ++i)
                  Trace.TLog(k_tag, "- FontPack {0} found.", lFontPacks[i].Name);
            }
         }
         return lFontPacks;
      }
      #endregion
      #endregion

      #region Virtual Interface
      public static FontPack[]	FontPacks
		{
			get
			{
				// Built on first access and kept for the session. The resources are never
				// rescanned, so packs loaded here are the only ones ever searched.
				if (m_fontPacks == null)
					m_fontPacks = BuildCollection();

				return m_fontPacks;

			}
		}
      #endregion
   }
}
