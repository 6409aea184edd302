// Stand-in for UnityEngine.Analytics (the engine's analytics service): records each custom event
// and prints it to stdout; sends nothing anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics
	{
		/// Stand-in extra: a copy of every event given, in order.
		public static List<KeyValuePair<string, Dictionary<string, object>>> Sent { get; } = new List<KeyValuePair<string, Dictionary<string, object>>>();

		/// Prints "[analytics] Name {k=v, ...}".
		public static AnalyticsResult CustomEvent(string p_name, IDictionary<string, object> p_data)
		{
			Dictionary<string, object> l_copy = p_data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(p_data);
			Sent.Add(new KeyValuePair<string, Dictionary<string, object>>(p_name, l_copy));
			StringBuilder l_sb = new StringBuilder("[analytics] ").Append(p_name).Append(" {");
			bool l_first = true;
			foreach (KeyValuePair<string, object> l_kv in l_copy)
			{
				if (!l_first) l_sb.Append(", ");
				l_first = false;
				l_sb.Append(l_kv.Key).Append('=').Append(Convert.ToString(l_kv.Value, CultureInfo.InvariantCulture));
			}
			Console.WriteLine(l_sb.Append('}').ToString());
			return AnalyticsResult.Ok;
		}
	}

	public static class AnalyticsEvent { }
}
