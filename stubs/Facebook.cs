// Stand-in for Facebook.Unity (the social network's SDK): a social stand-in. Init succeeds at once;
// ShareLink prints what would be shared, records it and calls back. Nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum ShareDialogMode { DEFAULT, NATIVE, WEB, FEED }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface IAppLinkResult : IResult { string Url { get; } }
	public interface IAppInviteResult : IResult { }
	public interface IShareResult : IResult { }

	public static class FB
	{
		sealed class Result : IAppLinkResult, IAppInviteResult, IShareResult
		{
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public string RawResult { get; set; }
			public string Url { get; set; }
		}

		public static class Mobile
		{
			public static ShareDialogMode ShareDialogMode { get; set; }
		}

		public static bool IsInitialized { get; private set; }

		/// Stand-in extra: every link shared, as { link, title, description, image }.
		public static List<string[]> Shares { get; } = new List<string[]>();

		/// Stand-in extra: not initialised, no shares.
		public static void Reset()
		{
			IsInitialized = false;
			Shares.Clear();
		}

		public static void Init(InitDelegate p_onInitComplete, HideUnityDelegate p_onHideUnity = null, string p_authResponse = null)
		{
			IsInitialized = true;
			if (p_onInitComplete != null) p_onInitComplete();
		}

		public static void ActivateApp() { }

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> p_callback)
		{
			if (p_callback != null) p_callback(new Result { Url = "", RawResult = "{}" });
		}

		public static void ShareLink(Uri p_contentURL, string p_contentTitle = "", string p_contentDescription = "", Uri p_photoURL = null, FacebookDelegate<IShareResult> p_callback = null)
		{
			string[] l_share = { p_contentURL == null ? "" : p_contentURL.ToString(), p_contentTitle ?? "", p_contentDescription ?? "", p_photoURL == null ? "" : p_photoURL.ToString() };
			Shares.Add(l_share);
			Console.WriteLine("[share] " + string.Join(" | ", l_share));
			if (p_callback != null) p_callback(new Result { RawResult = "{\"postId\":\"stand-in\"}" });
		}
	}
}
