/*
 * Covers the start of the app: the splash, the settings files saved on start, the random idle
 * animation of the main menu, and reading the saved country on the next start.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void SplashGivesWayToTheMainMenuAndSavesTheSettings()
	{
		// No frame has run yet, so the splash is still up.
		Scene.Build(TimesUp.GameMode.Party);
		Assert.StartsWith("== Splash ==", Screen());
		PlayerLoop.Run(0.1f, 0.02f);
		Assert.StartsWith("== MainMenu ==", Screen());
		Assert.True(File.Exists(Path.Combine(m_dataPath, "locate")));
		Assert.True(File.Exists(Path.Combine(m_dataPath, "CardsPack")));
	}

	[Fact]
	public void MainMenuFiresIdleAtRandomIntervals()
	{
		Start();
		Animator l_menu = Find<MainMenu>().GetComponent<Animator>();
		List<float> l_times = new List<float>();
		// 600 steps of 0.1 seconds make 60 seconds, and each new trigger is stamped with
		// Time.time.
		for (int i = 0; i < 600; ++i)
		{
			PlayerLoop.Run(0.1f);
			if (l_menu.Triggers.Count > l_times.Count)
				l_times.Add(Time.time);
		}
		Assert.All(l_menu.Triggers, p_trigger => Assert.Equal("Idle", p_trigger));
		Assert.InRange(l_times.Count, 4, 12);
		HashSet<int> l_intervals = new HashSet<int>();
		for (int i = 1; i < l_times.Count; ++i)
		{
			// Every gap falls between 5 and 15 seconds, allowing for the step size.
			Assert.InRange(l_times[i] - l_times[i - 1], 4.9f, 15.1f);
			l_intervals.Add((int)System.Math.Round(l_times[i] - l_times[i - 1]));
		}
		Assert.True(l_intervals.Count > 1, "the intervals are all the same");
	}

	[Fact]
	public void SecondStartReadsTheSavedLocate()
	{
		Start();
		Tap("Next");
		// The second start reads the Greek country saved by Next.
		Start();
		Assert.Contains("Flag: [Flag_GR-el]", Screen());
		Assert.Equal("el", S_Locate.Instance.CurrentLanguage.Alpha2);
	}
}
