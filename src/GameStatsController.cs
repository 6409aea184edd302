/*
 * Turns game flow calls into analytics events, keeping one GameAnalytics for the current game.
 * Callers go NewGame, then per round NewRound, per turn NewTurn, CardPlayed for each card, EndTurn
 * and TurnStatsValidate, then EndRound and finally EndGame. Turn, round and game events are sent
 * at their steps, and a running count of sent events goes into the final GameStats event. Only
 * NewRound, NewTurn and CardPlayed check that a game exists; the other steps need NewGame to have
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using AnalyticsEvent = UnityEngine.Analytics.AnalyticsEvent;

//---------------------------------------------------------
public class GameStatsController
{
    private const string k_tag = "GameStatsController";
    private GameAnalytics m_gameStats;
    /// <summary>
    /// Events sent since NewGame; EndGame reports it plus one for the game event itself.
    /// </summary>
    private int m_StatEventCount;

    //---------------------------------------------------------
    public GameStatsController()
    {
        m_gameStats = null;
    }
    
    //---------------------------------------------------------
    public void NewGame()
    {
        m_StatEventCount = 0;
        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag, "NewGame");

        // Each new game resets the event count and replaces any earlier game stats; the country
        // code comes from the version-adjusted country string.
        m_gameStats = new GameAnalytics(GameVersionSelector.ComputeDBLocalizedColumn(S_Locate.Instance.CurrentCountry.Alpha2));
    }
    
    //---------------------------------------------------------
    public void NewRound()
    {
        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag, "NewRound");

        if (m_gameStats == null)
        {
            if (Debug.isDebugBuild)
                SolraRix.Trace.TLogWarning(k_tag, "Unable to set round '{0}' to stats. No Game stats created.", GameController.Instance.CurrentRound);
            return;
        }

        m_gameStats.AddRound();
    }
    
    //---------------------------------------------------------
    public void NewTurn()
    {
        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag, "NewTurn");

        if (m_gameStats == null)
        {
            if (Debug.isDebugBuild)
                SolraRix.Trace.TLogWarning(k_tag, "Unable To add new turn to stats. No Round stats created.");
            return;
        }

        m_gameStats.AddTurn(GameController.Instance.CurrentTeamID);
    }
    
    //---------------------------------------------------------
    public void CardPlayed(TimesUp.TUpCard p_card)
    {
        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag, "CardPlayed '{0}'", p_card.id);

        if (m_gameStats == null)
        {
            if (Debug.isDebugBuild)
                SolraRix.Trace.TLogWarning(k_tag, "Unable To add '{0}' stats. No Game stats created.", p_card.id);
            return;
        }

        m_gameStats.CardPlayed(p_card);
    }
    
    //---------------------------------------------------------
    public void EndTurn()
    {
        // Fixes the current turn's TurnTime, which TurnStatsValidate reads next.
        m_gameStats.EndTurn();

        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag, "Turn Ended");
    }
    
    //---------------------------------------------------------
    public void TurnStatsValidate()
    {

        // TurnTime is set only by EndTurn, so EndTurn must run first; the clamp fits the 8-bit
        // turn time field, e.g. 300.4 s gives 255 and 12.6 s gives 13.
        int l_turnSeconds = Mathf.Min(255, Mathf.RoundToInt(m_gameStats.CurrentTurn.TurnTime));

        // Create on turnstats 
        AE_TurnStats l_turnstats = new AE_TurnStats(
            m_gameStats.Rounds.Count,
            l_turnSeconds,
            m_gameStats.CountryCode);

        List<CardAnalytics> l_cardStats = m_gameStats.CurrentTurn.Cards;

        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag,
                "Sending TurnStats [Country|{0}] [Duration|{1}] [RoundID|{2}] [CardsCount|{3}]",
                GameAnalytics.CountryStringFromCountryCode(m_gameStats.CountryCode),
                l_turnSeconds,
                m_gameStats.Rounds.Count,
                l_cardStats.Count);

        foreach (CardAnalytics l_card in l_cardStats)
        {
            // The card number is the last three characters of the card id parsed as an integer,
            // e.g. an id ending in "042" gives 42; it is stored in a 12-bit field.
            long l_cardNumber = SolraRix.Utils.IntParseFast(l_card.Card.id.Substring(l_card.Card.id.Length - 3));

            if (Debug.isDebugBuild)
                SolraRix.Trace.TLog(k_tag,
                    " -> Card [CardID|{0}] [Duration|{1}] [State|{2}]",
                    l_cardNumber,
                    l_card.PlayTime,
                    l_card.Card.state);

            // False means the event already holds ten card parameters: it is sent, counted and
            // replaced by a TurnStatsEx event with the same turn data, which takes the card; e.g.
            // 13 cards give one TurnStats with Card0–Card9 and one TurnStatsEx with Card0–Card2.
            if (!l_turnstats.AddCardPlayed(
                l_cardNumber,
                (long)Mathf.Min(255f, Mathf.Round(l_card.PlayTime)),
                (long)l_card.Card.state
                ))
            {
                // Send Draw
                l_turnstats.SendEvent();
                m_StatEventCount++;

                // Create New Event
                l_turnstats = new AE_TurnStatsEx(
                    m_gameStats.Rounds.Count,
                    l_turnSeconds,
                    m_gameStats.CountryCode);

                if (!l_turnstats.AddCardPlayed(
                            l_cardNumber,
                            (long)Mathf.Min(255f, Mathf.Round(l_card.PlayTime)),
                            (long)l_card.Card.state)
                    && Debug.isDebugBuild)
                    SolraRix.Trace.TLogError(k_tag, "Impossible d'ajouter la carte au turnStats.");
            }
        }

        // The last event is sent even if the turn had no cards, so each turn yields at least one
        // event.
        l_turnstats.SendEvent();
        m_StatEventCount++;
    }
    
    //---------------------------------------------------------
    public void EndRound()
    {
        // EndRound runs before reading CurrentRound, so the event reports that round's measured
        // time; RoundID is the round count, the 1-based number of the current round.
        float l_timeRound = m_gameStats.EndRound();

        RoundAnalytics l_roundAnalytics = m_gameStats.CurrentRound;
        if (l_roundAnalytics != null)
        {
            if (Debug.isDebugBuild)
                SolraRix.Trace.TLog(k_tag,
                    "Sending RoundStats [Country|{0}] [RoundID|{1}] [Duration|{2}] [TurnCount|{3}]",
                    GameAnalytics.CountryStringFromCountryCode(m_gameStats.CountryCode),
                    m_gameStats.Rounds.Count,
                    l_timeRound,
                    l_roundAnalytics.TurnNumber);

            AE_RoundStats l_roundEvent = new AE_RoundStats(
                m_gameStats.CountryCode,
                m_gameStats.Rounds.Count,
                l_timeRound,
                l_roundAnalytics.TurnNumber);
            l_roundEvent.SendEvent();
            m_StatEventCount++;
        }
        else {
            if (Debug.isDebugBuild)
                SolraRix.Trace.TLogError(k_tag, "Unable to send RoundStats event. No current RoundAnalytics.");
        }

    }
    
    //---------------------------------------------------------
    public void EndGame()
    {
        // RoundNumber counts rounds started, RoundEnded only those whose EndRound ran.
        float l_timeGame = m_gameStats.EndGame();

        if (Debug.isDebugBuild)
            SolraRix.Trace.TLog(k_tag,
                "Sending GameStats [Country|{0}({1})] [Duration|{2}sec] [Round start|{3}] [Round end|{4}] [EventCount:{5}]",
                m_gameStats.CountryCode,
                GameAnalytics.CountryStringFromCountryCode(m_gameStats.CountryCode),
                l_timeGame,
                m_gameStats.RoundNumber,
                m_gameStats.RoundEnded,
                m_StatEventCount+1);

        AE_GameStats l_gameEvent = new AE_GameStats(
            m_gameStats.CountryCode, 
            l_timeGame, 
            m_gameStats.RoundNumber, 
            m_gameStats.RoundEnded,
            m_StatEventCount + 1);
        l_gameEvent.SendEvent();
    }

    //---------------------------------------------------------
}
