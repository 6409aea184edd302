using System;
using System.Globalization;

namespace SolraRix
{
   /// <summary>
   /// Information about the device's locale.
   /// </summary>
   public static class Locate
   {
      /// <summary>
      /// The country of the device's current culture as an ISO 3166-1 alpha-2 code in upper case,
      /// e.g. "FR" for fr-FR; null when the culture names no country (invariant or neutral culture,
      /// or a region that has no two-letter code, like es-419).
      /// </summary>
      public static string CurrentLocaleCountryCode()
      {
         CultureInfo l_culture = CultureInfo.CurrentCulture;
         if (l_culture == null || l_culture.IsNeutralCulture || string.IsNullOrEmpty(l_culture.Name))
            return null;

         try
         {
            string l_code = new RegionInfo(l_culture.Name).TwoLetterISORegionName;
            if (l_code == null || l_code.Length != 2 || !char.IsLetter(l_code[0]) || !char.IsLetter(l_code[1]))
               return null;

            return l_code.ToUpperInvariant();
         }
         catch (ArgumentException)
         {
            // The culture has no region the runtime knows.
            return null;
         }
      }
   }
}
