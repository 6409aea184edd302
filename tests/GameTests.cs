/*
 * Plays the game through named taps and simulated time, then checks the text dump of the screen
 * and the state of GameController across whole games, single turns and rounds. The helpers carry
 * the rest: StartFirstTurn takes a new scene from the main menu to the first dealt card, TapTimes
 * repeats a tap, and Card reads the title on screen. The base class sets a French culture and a
 * fixed random seed, so screen texts are French and dealt decks repeat between runs. The last test
 * works on a Team object alone, without a scene.
 */
using System.Collections.Generic;
using System.Linq;
using Google2u;
using TimesUp;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>Starts a game and its first round: the first turn is on screen.</summary>
	void StartFirstTurn(GameMode p_mode = GameMode.Party)
	{
		// These steps must run in this order: Play opens team formation, Start shows the round
		// announcement, and StartRound deals the first card and starts the timer.
		Start(p_mode);
		Tap("Play");
		Tap("Start");
		Tap("StartRound");
	}

	/// <summary>
	/// Each Tap asserts that a control with that name exists, so the loop fails on the first tap
	/// that finds nothing, for example once the turn has already ended.
	/// </summary>
	static void TapTimes(string p_name, int p_count)
	{
		for (int i = 0; i < p_count; ++i)
			Tap(p_name);
	}

	/// <summary>
	/// Reads the title from the controller, so a test can remember a card and look for it on a
	/// later screen.
	/// </summary>
	static string Card()
	{
		return GameController.Instance.CurrentCard.title;
	}

	[Fact]
	public void PartyGamePlaysThreeRoundsToTheWinner()
	{
		Start();
		Tap("Play");
		List<TUpCard> l_deck = GameController.Instance.Cards;
		// A Party deck has 40 different cards, all from the free pack, because nothing has been
		// bought in the new data folder.
		Assert.Equal(40, l_deck.Select(p_card => p_card.id).Distinct().Count());
		Assert.All(l_deck, p_card => Assert.Equal("Pack1", TUp_Cards.Instance.GetGenRow(p_card.id).GetStringData("Pack")));
		Tap("Start");
		for (int l_round = 1; l_round <= 3; ++l_round)
		{
			// The starting team alternates by round: team 1 in rounds one and three, team 2 in
			// round two.
			string l_team = l_round == 2 ? "2" : "1";
			Assert.Contains("Round: Manche " + l_round, Screen());
			Assert.Contains("Label: Équipe " + l_team + ", à vous !", Screen());
			Tap("StartRound");
			Assert.Contains("Timer: 30''", Screen());
			Assert.Contains("CardsLeft: 40", Screen());
			Assert.Contains("Card: " + Card(), Screen());
			// Finding all 40 cards empties the deck, which ends the turn before the timer runs
			// out.
			TapTimes("Success", 40);
			Assert.Contains("WordsFound: Mots trouvés : 40", Screen());
			Tap("Validate");
			Assert.StartsWith("== Game / RoundEnd", Screen());
			// Between rounds the end screen shows the score of the round just played and a dash
			// for the next one, and after round three it names the winner.
			if (l_round < 3)
			{
				Assert.Contains("Round" + l_round + ": 40", Screen());
				Assert.Contains("Round" + (l_round + 1) + ": -", Screen());
				Tap("NextRound");
			}
		}
		// Team 1 played rounds one and three at 40 each, so it has 80 against the 40 of team 2.
		Assert.Contains("EndOfRound: Bravo à l'équipe 1 !", Screen());
		Assert.Contains("Total: 80", Screen());
		Assert.Contains("Total: 40", Screen());
		Assert.True(GameController.Instance.m_endGameJingle.isPlaying);
	}

	[Fact]
	public void FamilyFirstTurnHasFortySecondsAndThirtyCards()
	{
		StartFirstTurn(GameMode.Family);
		// A Family turn has 40 seconds and a 30-card deck, against 30 seconds and 40 cards in
		// Party.
		Assert.Contains("Timer: 40''", Screen());
		Assert.Contains("CardsLeft: 30", Screen());
		Assert.Equal(30, GameController.Instance.Cards.Count);
		// The tap line lists the controls that can be tapped, and Success and Pass come first on
		// it.
		Assert.Contains("tap: Success, Pass,", Screen());
	}

	[Fact]
	public void TooFewUnlockedCardsAreAllDealt()
	{
		// Only the first ten cards of the free pack stay in it
		List<TUp_CardsRow> l_moved = TUp_Cards.Instance.Rows.Where(p_row => p_row._Pack == "Pack1").Skip(10).ToList();
		// The card rows are shared data, so the finally block moves them back; without it, later
		// tests would see a ten-card free pack.
		l_moved.ForEach(p_row => p_row._Pack = "Pack2");
		try
		{
			StartFirstTurn();
			// With fewer unlocked cards than a full deal, all ten are dealt.
			Assert.Contains("CardsLeft: 10", Screen());
		}
		finally
		{
			l_moved.ForEach(p_row => p_row._Pack = "Pack1");
		}
	}

	[Fact]
	public void SettingsShowAndHideAndQuitReturnsToTheMainMenu()
	{
		StartFirstTurn();
		// After 28 of the 30 seconds the countdown sound is already playing.
		PlayerLoop.Run(28f);
		Assert.True(GameController.Instance.m_timerSound.isPlaying);
		// Settings works as a toggle: one tap adds the overlay to the screen path and a second tap
		// removes it.
		Tap("Settings");
		Assert.StartsWith("== Game / Turn / Settings ==", Screen());
		Tap("Settings");
		Assert.StartsWith("== Game / Turn ==", Screen());
		Tap("Settings");
		// Quitting from the overlay stops the countdown sound and sends the GameStats analytics
		// event on its way back to the menu.
		Tap("Quit");
		Assert.StartsWith("== MainMenu ==", Screen());
		Assert.False(GameController.Instance.m_timerSound.isPlaying);
		Assert.Contains(Analytics.Sent, p_event => p_event.Key == "GameStats");

		// The overlay quit while shown is hidden in the next game, and one tap shows it again
		Tap("Play");
		Assert.StartsWith("== Game / FormationEquipes ==", Screen());
		Tap("Settings");
		Assert.StartsWith("== Game / FormationEquipes / Settings ==", Screen());
	}

	[Fact]
	public void RulesTogglesSwitchPagesAndFollowTheCountry()
	{
		Start();
		Tap("Rules");
		Assert.StartsWith("== Rules / RulesPage1 ==", Screen());
		// Each rules page hides the toggle for its own round and shows the toggles of the other
		// two.
		Assert.DoesNotContain("Round1(", Screen());
		Tap("Round2");
		Assert.StartsWith("== Rules / RulesPage2 ==", Screen());
		Assert.Contains("Round1(off), Round3(off)", Screen());
		Assert.DoesNotContain("Round2(", Screen());

		// A country change closes the page, then opens it again with the new texts
		Tap("Next");
		Assert.StartsWith("== Rules ==", Screen());
		// Half a second gives the page time to close and open again, now with the text of the
		// Greek edition.
		PlayerLoop.Run(0.5f);
		Assert.StartsWith("== Rules / RulesPage2 ==", Screen());
		Assert.Contains("RulesText: Οι ίδιες κάρτες ξανά.", Screen());
	}

	[Fact]
	public void UnplayableDeckEndsTheTurnAndThePassedCardComesBackUntilTheDeckIsEmpty()
	{
		StartFirstTurn(GameMode.Family);
		string l_passed = Card();
		Tap("Pass");
		// One pass and 29 successes cover all 30 Family cards, so only the passed card remains and
		// the turn ends before its time.
		TapTimes("Success", 29);
		// Only the passed card is left: the turn ends before its time
		Assert.StartsWith("== Game / TurnStats", Screen());
		Tap("Validate");
		Assert.StartsWith("== Game / TurnNext", Screen());
		Tap("StartTurn");
		Assert.Contains("Card: " + l_passed, Screen());
		// The passed card is the only one left, and the next turn deals it.
		Assert.Contains("CardsLeft: 1", Screen());
		// All found: the round ends
		Tap("Success");
		Assert.StartsWith("== Game / TurnStats", Screen());
		Tap("Validate");
		Assert.StartsWith("== Game / RoundEnd", Screen());
		// The summary shows the round-one score of each team: 29 for the first turn and 1 for the
		// second.
		Assert.Contains("Round1: 29", Screen());
		Assert.Contains("Round1: 1", Screen());
	}

	[Fact]
	public void TimerTicksAndTimeOutPassesTheCardOnScreenToTheNextTeam()
	{
		StartFirstTurn();
		Tap("Success");
		// After one success a new card is on screen, and this test follows that card.
		string l_onScreen = Card();
		// 3 seconds out of 30 leaves 27 on the timer.
		PlayerLoop.Run(3f);
		Assert.Contains("Timer: 27''", Screen());
		// The remaining 27 seconds end the turn: the bell rings, the countdown sound stops, and
		// the card on screen is listed as not found.
		PlayerLoop.Run(27f);
		Assert.True(GameController.Instance.m_bellSound.isPlaying);
		Assert.False(GameController.Instance.m_timerSound.isPlaying);
		Assert.StartsWith("== Game / TurnStats", Screen());
		// Carriage returns are removed so the two-line match works whatever line endings the dump
		// uses.
		Assert.Contains("CardName: " + l_onScreen + "\n  Status: [No]", Screen().Replace("\r", ""));

		// The summary toggles found/missed and the score follows
		Tap("Proposition(Clone)", 2);
		Assert.Contains("WordsFound: Mots trouvés : 2", Screen());
		Tap("Proposition(Clone)", 2);
		Assert.Contains("WordsFound: Mots trouvés : 1", Screen());

		Tap("Validate");
		Assert.Contains("Label: Au tour de l'équipe 2", Screen());
		Tap("StartTurn");
		Assert.Contains("Card: " + l_onScreen, Screen());
		// 39 left: the found card is gone, and the timed-out card goes back into the deck and is
		// the first dealt to team 2.
		Assert.Contains("CardsLeft: 39", Screen());
		Assert.Equal(2, GameController.Instance.CurrentTeamID);
	}

	[Fact]
	public void ErrorsCutFiveSecondsEachAndSeveralEndTheTurn()
	{
		StartFirstTurn();
		// Each error takes 5 seconds off, so 30 becomes 25.
		Tap("Error");
		Assert.Contains("Timer: 25''", Screen());
		// Six errors take 6 × 5 = 30 seconds, which empties the timer and ends the turn with no
		// word found.
		TapTimes("Error", 5);
		Assert.StartsWith("== Game / TurnStats", Screen());
		Assert.Equal(0, GameController.Instance.CurrentTimer);
		Assert.Contains("WordsFound: Mots trouvés : 0", Screen());
		// The next turn has its whole time again
		Tap("Validate");
		Tap("StartTurn");
		// The time taken by errors does not carry over into the next turn.
		Assert.Contains("Timer: 30''", Screen());
	}

	[Fact]
	public void RoundsRotateTheTeamsAndStopAfterTheThird()
	{
		Start();
		Tap("Play");
		GameController l_gc = GameController.Instance;
		// NextRound is called directly, with no card played, to check only the rotation of rounds
		// and teams.
		l_gc.NextRound();
		Assert.Equal(2, l_gc.CurrentRound);
		Assert.Equal(2, l_gc.CurrentTeamID);
		l_gc.NextRound();
		Assert.Equal(3, l_gc.CurrentRound);
		Assert.Equal(1, l_gc.CurrentTeamID);

		// After the last round: the game ends instead (no score: a draw)
		l_gc.NextRound();
		// A short run lets the end of the game reach the screen.
		PlayerLoop.Run(0.1f);
		Assert.Equal(3, l_gc.CurrentRound);
		Assert.Equal(1, l_gc.CurrentTeamID);
		Assert.StartsWith("== Game / RoundEnd", Screen());
		// Nobody scored, so the end screen announces a draw.
		Assert.Contains("EndOfRound: Égalité !", Screen());
	}

	[Fact]
	public void TeamIgnoresRoundsOutOfRangeAndScoresMayGoNegative()
	{
		Team l_team = new Team(1, Color.white);
		// Rounds are numbered 1 to 3. Points for round 0 or 4 are ignored, so the total stays 0.
		l_team.AddRoundPoint(0);
		l_team.AddRoundPoint(4);
		l_team.RemoveRoundPoint(4);
		Assert.Equal(0, l_team.TotalScore);
		l_team.AddRoundPoint(3);
		Assert.Equal(1, l_team.GetRoundScore(3));
		Assert.Equal(0, l_team.GetRoundScore(0));
		Assert.Equal(0, l_team.GetRoundScore(4));
		// Removing points can take a round below zero.
		l_team.RemoveRoundPoint(1);
		l_team.RemoveRoundPoint(1);
		Assert.Equal(-2, l_team.GetRoundScore(1));
		// The total is 1 from round 3 plus −2 from round 1, which gives −1.
		Assert.Equal(-1, l_team.TotalScore);
	}
}
