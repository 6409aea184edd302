using System;

using UnityEngine;

namespace SolraRix
{
   /// <summary>
   /// Debug traces through UnityEngine.Debug, written as "[tag] message", or "[tag][object name] message"
   /// when a GameObject is given.
   /// The format is applied only when arguments are given, so a message holding braces can be
   /// logged as is; a format that does not fit its arguments never throws.
   /// </summary>
   public static class Trace
   {
      #region Tagged traces
      public static void TLog(string p_tag, string p_format, params object[] p_args)
      {
         Debug.Log(Compose(p_tag, null, p_format, p_args));
      }

      public static void TLogWarning(string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogWarning(Compose(p_tag, null, p_format, p_args));
      }

      public static void TLogError(string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogError(Compose(p_tag, null, p_format, p_args));
      }

      /// <summary>
      /// Callers pass the details of a caught exception; logged as an error.
      /// </summary>
      public static void TLogException(string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogError(Compose(p_tag, null, "Exception " + p_format, p_args));
      }
      #endregion

      #region Tagged traces of a GameObject
      public static void TLog(GameObject p_go, string p_tag, string p_format, params object[] p_args)
      {
         Debug.Log(Compose(p_tag, p_go, p_format, p_args));
      }

      public static void TLogWarning(GameObject p_go, string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogWarning(Compose(p_tag, p_go, p_format, p_args));
      }

      public static void TLogError(GameObject p_go, string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogError(Compose(p_tag, p_go, p_format, p_args));
      }

      public static void TLogException(GameObject p_go, string p_tag, string p_format, params object[] p_args)
      {
         Debug.LogError(Compose(p_tag, p_go, "Exception " + p_format, p_args));
      }
      #endregion

      #region Untagged traces
      public static void Log(string p_format, params object[] p_args)
      {
         Debug.Log(Format(p_format, p_args));
      }

      public static void LogWarning(string p_format, params object[] p_args)
      {
         Debug.LogWarning(Format(p_format, p_args));
      }

      public static void LogError(string p_format, params object[] p_args)
      {
         Debug.LogError(Format(p_format, p_args));
      }
      #endregion

      #region Helpers
      /// <summary>
      /// "[tag] message", with "[object name]" after the tag when the GameObject is still alive.
      /// </summary>
      private static string Compose(string p_tag, GameObject p_go, string p_format, object[] p_args)
      {
         string l_message = Format(p_format, p_args);

         if (p_go != null)
            return string.Format("[{0}][{1}] {2}", p_tag, p_go.name, l_message);

         return string.Format("[{0}] {1}", p_tag, l_message);
      }

      /// <summary>
      /// Formats only when arguments are given. A format that does not fit them is logged as is,
      /// followed by the arguments.
      /// </summary>
      private static string Format(string p_format, object[] p_args)
      {
         if (p_format == null) p_format = string.Empty;
         if (p_args == null || p_args.Length == 0) return p_format;

         try
         {
            return string.Format(p_format, p_args);
         }
         catch (FormatException)
         {
            return string.Format("{0} [{1}]", p_format, string.Join(", ", p_args));
         }
      }
      #endregion
   }
}
