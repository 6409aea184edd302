/*
 * Packs one finished game into a "GameStats" analytics event with five parameters: country code,
 * game duration in seconds, rounds started, rounds ended and the number of events sent.
 */
using UnityEngine;
using AnalyticsEvent = UnityEngine.Analytics.AnalyticsEvent;
//---------------------------------------------------------
public class AE_GameStats : AnalyticsEvent_BaseEvent
{
    //---------------------------------------------------------
    public AE_GameStats(int p_countryCode, float p_duration, int p_roundStarted, int p_roundEnded, int p_gameEventsCount)
    {
        EventName = "GameStats";

        SetParam("Country", p_countryCode);
        SetParam("Duration", p_duration);
        SetParam("RoundStart", p_roundStarted);
        SetParam("RoundEnd", p_roundEnded);
        SetParam("EventCount", p_gameEventsCount);
    }
}
