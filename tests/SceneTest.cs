using System;
using System.Globalization;
using System.IO;
using Facebook.Unity;
using TimesUp;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh data folder, a fixed culture and random seed, the stand-ins reset,
/// and the scene built by the host's own scene code, past the splash.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string m_dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Directory.CreateDirectory(m_dataPath);
		Application.persistentDataPath = m_dataPath;
		UnityEngine.Random.InitState(1);
		StoreStandIn.Reset();
		FB.Reset();
		Analytics.Sent.Clear();
	}

	/// <summary>Builds the scene and runs it until the splash has given way to the main menu.</summary>
	protected void Start(GameMode p_mode = GameMode.Party)
	{
		Scene.Build(p_mode);
		PlayerLoop.Run(0.1f, 0.02f);
	}

	protected static void Tap(string p_name, int p_index = 1)
	{
		Assert.True(Program.Tap(p_name, p_index), "nothing to tap named " + p_name + "\n" + Program.Screen());
	}

	protected static string Screen() { return Program.Screen(); }

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public void Dispose()
	{
		Assert.Empty(PlayerLoop.Errors);
		PlayerLoop.Reset();
		Directory.Delete(m_dataPath, true);
	}
}
