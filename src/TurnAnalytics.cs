using System.Collections.Generic;
using UnityEngine;

// Les classes liées aux données d'analyses (métriques) du jeu
// s'organisent de la manière suivante :
// - GameAnalytics possède une liste de RoundAnalytics (une par manche)
// - RoundAnalytics possède une liste de TurnAnalytics (une par tour)
// - TurnAnalytics possède une liste de CardAnalytics (une par carte jouée)

//---------------------------------------------------------
public class TurnAnalytics
{
    // Propriétés :
    public int TeamID;
    /// <summary>
    /// Kept in play order. TurnStatsValidate sends them in this order.
    /// </summary>
    public List<CardAnalytics> Cards;
    private float m_startTurnTime;
    private float m_lastCardPlayedTime;
    public float TurnTime;

    //---------------------------------------------------------
    public TurnAnalytics(int p_teamID)
    {
        m_startTurnTime = Time.time;
        // The first card's time is measured from the start of the turn.
        m_lastCardPlayedTime = m_startTurnTime;
        TurnTime = 0.0f;

        TeamID = p_teamID;

        Cards = new List<CardAnalytics>();
    }

    //---------------------------------------------------------
    public void CardPlayed(TimesUp.TUpCard p_card)
    {
        // Time.time is the game clock, so time spent paused or with a zero time scale is not
        // counted.
        float l_time = Time.time - m_lastCardPlayedTime;
        // Each card's time runs to the next card, so the per-card times add up to the time of the
        // last card played.
        m_lastCardPlayedTime = Time.time;
        Cards.Add(new CardAnalytics(p_card, l_time));
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndTurn()
    {
        // Stays 0 until EndTurn is called. Calling it again measures from the start again.
        TurnTime = Time.time - m_startTurnTime;
        return TurnTime;
    }
}
