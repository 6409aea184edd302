namespace SolraRix
{
   /// <summary>
   /// Small helpers shared by the game code.
   /// </summary>
   public static class Utils
   {
      /// <summary>
      /// Parses a string of decimal digits without the cost of int.Parse, e.g. "042" gives 42.
      /// There is no check: the string must hold only the digits 0-9 ("" gives 0).
      /// </summary>
      /// <param name="p_value">The digits to parse.</param>
      /// <returns>The number the digits make.</returns>
      public static int IntParseFast(string p_value)
      {
         int l_result = 0;
         for (int i = 0; i < p_value.Length; ++i)
         {
            l_result = 10 * l_result + (p_value[i] - '0');
         }
         return l_result;
      }
   }
}
