/*
 * Pairs one played card with the seconds since the previous card or the turn start, as recorded by
 * TurnAnalytics.CardPlayed.
 */
using UnityEngine;
using TimesUp;
//---------------------------------------------------------
public class CardAnalytics
{
    public TUpCard Card;
    public float PlayTime;

    //---------------------------------------------------------
    public CardAnalytics(TUpCard p_card, float p_playTime)
    {
        Card = p_card;
        PlayTime = p_playTime;
    }
}
