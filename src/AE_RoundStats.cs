/*
 * Packs one finished round into a "RoundStats" event with four parameters: country code, 1-based
 * round number, round duration in seconds and the number of turns played.
 */
using UnityEngine;
using AnalyticsEvent = UnityEngine.Analytics.AnalyticsEvent;
//---------------------------------------------------------
public class AE_RoundStats : AnalyticsEvent_BaseEvent
{
    //---------------------------------------------------------
    public AE_RoundStats(int p_countryCode, int p_roundID, float p_duration, int p_turnCount)
    {
        EventName = "RoundStats";

        SetParam("Country", p_countryCode);
        SetParam("RoundID", p_roundID);
        SetParam("Duration", p_duration);
        SetParam("TurnCount", p_turnCount);
    }
}
