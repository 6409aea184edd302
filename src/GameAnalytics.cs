/*
 * Records timing for a whole game as a list of rounds, each holding its turns and their cards,
 * using Unity's Time.time for every start and end. The newest round and its newest turn are the
 * current ones, so AddTurn, CardPlayed and the End calls act on the last entries added. Country
 * strings map to ECountryCodes values and back for the analytics events.
 */
using System.Collections.Generic;
using UnityEngine;

//---------------------------------------------------------
public class GameAnalytics
{
    // Propriétés :
    public int CountryCode;
    /// <summary>
    /// Rounds in play order; index 0 is round 1.
    /// </summary>
    public List<RoundAnalytics> Rounds;
    /// <summary>
    /// Set once at construction; EndGame measures from it.
    /// </summary>
    private float m_startGameTime;
    public float GameTime;

    //---------------------------------------------------------
    public GameAnalytics(string p_countryString)
    {
         m_startGameTime = Time.time;
         GameTime = 0.0f;

         CountryCode = CountryCodeFromCountryString(p_countryString);
         Rounds = new List<RoundAnalytics>();
    }

    //---------------------------------------------------------
    public int RoundNumber
    {
        // Counts rounds started, whether or not they ended.
        get { return Rounds.Count; }
    }

    //---------------------------------------------------------
    public int RoundEnded
    {
        get 
        {
            int l_roundEnded = 0;

            foreach (RoundAnalytics l_round in Rounds)
            {
                // RoundTime stays 0 until RoundAnalytics.EndRound sets it, so only ended rounds
                // count; e.g. three rounds with the last still running give 2.
                if (l_round.RoundTime > 0.0f)
                    l_roundEnded++;
            }

            return l_roundEnded; 
        }
    }

    //---------------------------------------------------------
    public RoundAnalytics CurrentRound
    {
        get
        {
            // Null before the first AddRound.
            if (Rounds.Count > 0)
                return Rounds[Rounds.Count-1];
            else
                return null;
        }
    }

    //---------------------------------------------------------
    public TurnAnalytics CurrentTurn
    {
        // Needs a current round with at least one turn in it.
        get { return CurrentRound.CurrentTurn; }
    }

    //---------------------------------------------------------
    public void AddRound()
    {
        Rounds.Add(new RoundAnalytics());
    }

    //---------------------------------------------------------
    public void AddTurn(int p_teamID)
    {
        // Without a round, the turn is not recorded.
        if (CurrentRound != null)
        {
            CurrentRound.AddTurn(p_teamID);
        }
    }

    //---------------------------------------------------------
    public void CardPlayed(TimesUp.TUpCard p_card)
    {
        CurrentRound.CardPlayed(p_card);
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndTurn()
    {
        return CurrentRound.EndTurn();
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndRound()
    {
        return CurrentRound.EndRound();
    }

    //---------------------------------------------------------
    // Return the duration.
    public float EndGame()
    {
        // Each call measures again from the game start, so repeated calls give growing times.
        GameTime = Time.time - m_startGameTime;
        return GameTime;
    }

    //---------------------------------------------------------
    RoundAnalytics GetRound(int p_roundID)
    {
        // Round ids are 1-based: id 1 maps to Rounds[0]; 0, negative ids and ids past the count
        // give null.
        if (Rounds == null || p_roundID < 1 || Rounds.Count < p_roundID)
        {
            return null;
        }

        return Rounds[p_roundID - 1];
    }

    //---------------------------------------------------------
    public static int CountryCodeFromCountryString(string p_countryString)
    {
        // Matches are exact and case-sensitive, so "fr" or "es-ca" give UNDEFINED; "ES-ca" is
        // checked apart from "ES".
        if (p_countryString.Equals("FR"))
        {
            return (int)ECountryCodes.FR;
        }
        else if (p_countryString.Equals("GR"))
        {
            return (int)ECountryCodes.GR;
        }
        else if (p_countryString.Equals("PL"))
        {
            return (int)ECountryCodes.PL;
        }
        else if (p_countryString.Equals("IT"))
        {
            return (int)ECountryCodes.IT;
        }
        else if (p_countryString.Equals("NL"))
        {
            return (int)ECountryCodes.NL;
        }
        else if (p_countryString.Equals("ES"))
        {
            return (int)ECountryCodes.ES;
        }
        else if (p_countryString.Equals("ES-ca"))
        {
            return (int)ECountryCodes.ESCA;
        }
        else if (p_countryString.Equals("CA"))
        {
            return (int)ECountryCodes.CA;
        }

        return (int)ECountryCodes.UNDEFINED;
    }

    //---------------------------------------------------------
    public static string CountryStringFromCountryCode(int p_countryCode)
    {
        // Inverse of CountryCodeFromCountryString; any other code returns the text "UNDEFINED".
        switch (p_countryCode)
        {
            case (int)ECountryCodes.FR:
                return "FR";
            case (int)ECountryCodes.GR:
                return "GR";
            case (int)ECountryCodes.PL:
                return "PL";
            case (int)ECountryCodes.IT:
                return "IT";
            case (int)ECountryCodes.NL:
                return "NL";
            case (int)ECountryCodes.ES:
                return "ES";
            case (int)ECountryCodes.ESCA:
                return "ES-ca";
            case (int)ECountryCodes.CA:
                return "CA";
            default:
                return "UNDEFINED";
        }
    }
}
