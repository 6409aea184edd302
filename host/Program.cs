/*
 * Drives the UI from a text console. Main builds the scene for a game mode, runs the player loop
 * once, then reads commands line by line and hands each to Command, which either taps through Tap
 * or advances or pauses PlayerLoop. After every command, Screen prints what is visible. It walks
 * the hierarchy through ActiveObjects, which drops inactive objects and overlays whose Animator
 * has not fired their show trigger. Tap and Screen share Tappable, so the names listed after
 * "tap:" are exactly those Tap can find.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TimesUp;

/// <summary>
/// The start: builds the scene, runs the player loop and plays it from commands typed on stdin
/// (tap NAME [N], wait SECONDS, pause, resume, quit), printing the screen after each.
/// </summary>
public static class Program
{
	/// <summary>
	/// The second argument of every PlayerLoop.Run call here, except in wait, which passes 0.1
	/// instead.
	/// </summary>
	const float k_frame = 0.02f;

	public static int Main(string[] p_args)
	{
		// The mode name is matched ignoring case, so "party" works. A name that is no GameMode
		// makes Enum.Parse throw before anything is built.
		GameMode l_mode = p_args.Length > 0 ? (GameMode)Enum.Parse(typeof(GameMode), p_args[0], true) : GameMode.Party;
		Scene.Build(l_mode);
		PlayerLoop.Run(0.1f, k_frame);
		Console.WriteLine(Screen());
		string l_line;
		// Reading stops at end of input as well as on quit. Blank lines are skipped without an
		// echo, which also keeps Command from ever getting a line with no words.
		while ((l_line = Console.ReadLine()) != null)
		{
			if (l_line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + l_line.Trim());
			if (!Command(l_line))
				break;
			Console.WriteLine(Screen());
		}
		return 0;
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Command(string p_line)
	{
		// Command expects at least one word, since l_words[0] is read with no length check.
		string[] l_words = p_line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (l_words[0])
		{
			case "tap":
				// N counts matches from 1 and must parse as an int. A missing name prints the
				// message with an empty name.
				if (l_words.Length < 2 || !Tap(l_words[1], l_words.Length > 2 ? int.Parse(l_words[2]) : 1))
					Console.WriteLine("nothing to tap named '" + (l_words.Length > 1 ? l_words[1] : "") + "'");
				break;
			case "wait":
				// SECONDS is parsed with the invariant culture, so the decimal mark is always '.',
				// whatever the machine's locale.
				PlayerLoop.Run(float.Parse(l_words[1], CultureInfo.InvariantCulture), 0.1f);
				break;
			case "pause":
			case "resume":
				// Both words send the same message, with true only for pause. Frames then run
				// before Screen prints.
				PlayerLoop.Broadcast("OnApplicationPause", l_words[0] == "pause");
				PlayerLoop.Run(0.1f, k_frame);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap NAME [N], wait SECONDS, pause, resume, quit");
				break;
		}
		return true;
	}

	/// <summary>Taps the Nth (from 1) active, interactable Button or Toggle of that name, then runs a few frames.</summary>
	public static bool Tap(string p_name, int p_index = 1)
	{
		foreach (GameObject l_object in ActiveObjects())
		{
			Selectable l_target = Tappable(l_object);
			// p_index drops only for objects that are tappable and carry the name, taken in
			// depth-first order, so "tap Home 2" presses the second such Home. A start value of 0
			// or less never reaches 0, so nothing is pressed and false is returned.
			if (l_target != null && l_object.name == p_name && --p_index == 0)
			{
				// Tappable returns only a Button or a Toggle, so the else branch always holds a
				// Toggle.
				if (l_target is Button)
					((Button)l_target).Press();
				else
					((Toggle)l_target).Press();
				PlayerLoop.Run(0.1f, k_frame);
				return true;
			}
		}
		return false;
	}

	/// <summary>The screens shown, their texts and pictures, and the names that can be tapped.</summary>
	public static string Screen()
	{
		StringBuilder l_screen = new StringBuilder();
		List<string> l_screens = new List<string>();
		List<string> l_taps = new List<string>();
		foreach (GameObject l_object in ActiveObjects())
		{
			Transform l_parent = l_object.transform.parent;
			// A screen is an object with an Animator directly under a ScreenManager. Score1 and
			// Score2 sit under RoundEnd, which has no ScreenManager, so they are never listed as
			// screens.
			if (l_object.GetComponent<Animator>() != null && l_parent != null && l_parent.GetComponent<ScreenManager>() != null)
				l_screens.Add(l_object.name);
			TMP_Text l_tmp = l_object.GetComponent<TMP_Text>();
			Text l_text = l_object.GetComponent<Text>();
			// TextMeshPro text wins over UI Text, and an empty text prints nothing.
			string l_value = l_tmp != null ? l_tmp.text : l_text != null ? l_text.text : null;
			if (!string.IsNullOrEmpty(l_value))
				l_screen.AppendLine("  " + l_object.name + ": " + l_value.Replace("\n", " "));
			Image l_image = l_object.GetComponent<Image>();
			if (l_image != null && l_image.sprite != null)
				l_screen.AppendLine("  " + l_object.name + ": [" + l_image.sprite.name + "]");
			Selectable l_target = Tappable(l_object);
			if (l_target != null)
				l_taps.Add(l_target is Toggle ? l_object.name + (((Toggle)l_target).isOn ? "(on)" : "(off)") : l_object.name);
		}
		return "== " + string.Join(" / ", l_screens) + " ==\n" + l_screen + "  tap: " + string.Join(", ", l_taps);
	}

	static Selectable Tappable(GameObject p_object)
	{
		// A Button is preferred over a Toggle on the same object, and a non-interactable one
		// counts as nothing to tap.
		Selectable l_target = (Selectable)p_object.GetComponent<Button>() ?? p_object.GetComponent<Toggle>();
		return l_target != null && l_target.interactable ? l_target : null;
	}

	/// <summary>Every object active in the hierarchy, depth first in scene order, the prefabs left out.</summary>
	static IEnumerable<GameObject> ActiveObjects()
	{
		foreach (GameObject l_root in PlayerLoop.Roots())
			foreach (GameObject l_object in Active(l_root.transform))
				yield return l_object;
	}

	static bool Hidden(GameObject p_object)
	{
		string l_show;
		if (!Scene.k_overlays.TryGetValue(p_object, out l_show))
			return false;
		// Settings carries its own Animator. Detail has none, so the Animator of its parent, the
		// Biography panel, is used.
		Animator l_animator = p_object.GetComponent<Animator>() ?? p_object.transform.parent.GetComponent<Animator>();
		return l_animator.LastTrigger != l_show;
	}

	static IEnumerable<GameObject> Active(Transform p_transform)
	{
		// Stopping here drops the whole subtree. A child of an inactive or hidden object is never
		// yielded, even when its own activeSelf is true, and this also cuts off the inactive
		// Prefabs root.
		if (!p_transform.gameObject.activeSelf || Hidden(p_transform.gameObject))
			yield break;
		yield return p_transform.gameObject;
		for (int i = 0; i < p_transform.childCount; ++i)
			foreach (GameObject l_object in Active(p_transform.GetChild(i)))
				yield return l_object;
	}
}
