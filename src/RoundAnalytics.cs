/*
 * Times one round and holds its turns in play order; the last turn added is the current one, and
 * card and end-of-turn calls go to it.
 */
using System.Collections.Generic;
using UnityEngine;

//---------------------------------------------------------
public class RoundAnalytics
{
    public List<TurnAnalytics> Turns;
    private float m_startRoundTime;
    public float RoundTime;

    //---------------------------------------------------------
    public RoundAnalytics()
    {
        m_startRoundTime = Time.time;
        RoundTime = 0.0f;

        Turns = new List<TurnAnalytics>();
    }

    //---------------------------------------------------------
    public TurnAnalytics CurrentTurn
    {
        // Throws if no turn has been added yet, since index Count-1 is then -1.
        get { return Turns[Turns.Count-1]; }
    }

    //---------------------------------------------------------
    public int TurnNumber
    {
        get { return Turns.Count;  }
    }

    //---------------------------------------------------------
    public void AddTurn(int p_teamID)
    {
        Turns.Add(new TurnAnalytics(p_teamID));
    }

    //---------------------------------------------------------
    public void CardPlayed(TimesUp.TUpCard p_card)
    {
        CurrentTurn.CardPlayed(p_card);
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndTurn()
    {
        return CurrentTurn.EndTurn();
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndRound()
    {
        // RoundTime stays 0 until this runs, which is how GameAnalytics.RoundEnded tells ended
        // rounds apart; calling again measures from the round start once more.
        RoundTime = Time.time - m_startRoundTime;
        return RoundTime;
    }
}
