/*
 * Packs turn and card data into bit fields of one long per played card, stored as "CardN"
 * parameters of a turn event. TurnStatsData gives each field a mask and a shift. AE_TurnStats
 * keeps the turn-level fields in a base value and ORs each card's fields onto a copy of it; once
 * ten cards are stored, the caller sends the event and continues in an AE_TurnStatsEx.
 */
using UnityEngine;
using AnalyticsEvent = UnityEngine.Analytics.AnalyticsEvent;
//---------------------------------------------------------
public static class TurnStatsData
{
    /// <summary>
    /// Field layout, low bits first: card number bits 0–11, country code 12–19, card state 20–23,
    /// round number 24–27, card play time 28–35, turn play time 36–43; a value wider than its field
    /// loses its high bits.
    /// </summary>
    public const long CardNumber = 0x00000000000000FFF;
    public const long CountryCode = 0x000000000000FF000;
    public const long CardState = 0x00000000000F00000;
    public const long RoundNumber = 0x0000000000F000000;
    public const long CardPlayTime = 0x00000000FF0000000;
    public const long TurnPlayTime = 0x000000FF000000000;

    //---------------------------------------------------------
    public static int GetDecayForMask(long p_mask)
    {
        int l_decay = 0;
        if (p_mask == TurnPlayTime)
            l_decay = 9;
        else if (p_mask == CardPlayTime)
            l_decay = 7;
        else if (p_mask == RoundNumber)
            l_decay = 6;
        else if (p_mask == CardState)
            l_decay = 5;
        else if (p_mask == CountryCode)
            l_decay = 3;
        else if (p_mask == CardNumber)
            l_decay = 0;
        else
            l_decay = 11;
        // Each step is one hex digit, so the shift equals the mask's lowest set bit, e.g.
        // CardPlayTime gives 7 * 4 = 28; any unlisted mask gives 44.
        return l_decay * 4;
    }

    //---------------------------------------------------------
    public static long ExtractValue(long p_mask, long p_data)
    {
        long l_value = (p_mask & p_data);
        return l_value >> GetDecayForMask(p_mask);
    }

    //---------------------------------------------------------
    public static long EmbedValue(long p_value, long p_mask, long p_data)
    {
        // Shifts, masks and ORs without clearing the field, so that field in p_data must be zero
        // beforehand; e.g. round 3 becomes 3 << 24, while round 17 keeps only its low four bits,
        // 1.
        long l_value = p_value << GetDecayForMask(p_mask);
        l_value = l_value & p_mask;
        return (p_data | l_value);
    }
}
//---------------------------------------------------------
public class AE_TurnStats : AnalyticsEvent_BaseEvent
{
    private long m_turnDataBase;

    //---------------------------------------------------------
    public AE_TurnStats()
    {

    }

    //---------------------------------------------------------
    // Constructors:
    public AE_TurnStats(long p_roundID, long p_duration, long p_countryCode)
    {
        EventName = "TurnStats";

        InitTurnDataBase(p_roundID, p_duration, p_countryCode);
    }

    //---------------------------------------------------------
    protected void InitTurnDataBase(long p_roundID, long p_duration, long p_countryCode)
    {
        // Reset first because EmbedValue only ORs bits in, so leftover bits would merge with the
        // new values.
        m_turnDataBase = 0;

        // Round number
        // Turn duration
        // Country
        m_turnDataBase = TurnStatsData.EmbedValue(p_roundID, TurnStatsData.RoundNumber, m_turnDataBase);
        m_turnDataBase = TurnStatsData.EmbedValue(p_duration, TurnStatsData.TurnPlayTime, m_turnDataBase);
        m_turnDataBase = TurnStatsData.EmbedValue(p_countryCode, TurnStatsData.CountryCode, m_turnDataBase);


    }

    //---------------------------------------------------------
    public bool AddCardPlayed(long p_cardNumber, long p_duration, long p_state)
    {
        // Works on a copy so the base keeps its card fields at zero for the next card.
        long l_value = m_turnDataBase;
        l_value = TurnStatsData.EmbedValue(p_cardNumber, TurnStatsData.CardNumber, l_value);
        l_value = TurnStatsData.EmbedValue(p_duration, TurnStatsData.CardPlayTime, l_value);
        l_value = TurnStatsData.EmbedValue(p_state, TurnStatsData.CardState, l_value);



        // The event holds only Card parameters, so ParamsCount names them Card0 to Card9; an
        // eleventh card gets false from SetParam and is not stored.
        return SetParam(string.Format("Card{0}", ParamsCount), l_value);
    }
}
//---------------------------------------------------------
public class AE_TurnStatsEx : AE_TurnStats
{
    //---------------------------------------------------------
    // Constructors:
    public AE_TurnStatsEx(long p_roundID, long p_duration, long p_countryCode)
    {
        // The parameterless base constructor runs here, so this event sets its own name and base
        // value.
        EventName = "TurnStatsEx";

        InitTurnDataBase(p_roundID, p_duration, p_countryCode);
    }
}
