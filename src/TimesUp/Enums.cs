namespace TimesUp
{
    /// <summary>
    /// The game's rule sets; the mode decides the turn duration and the number of cards.
    /// </summary>
    public enum GameMode
    {
        Classic,
        Party,
        Family,
    }

    /// <summary>
    /// What happened to a card during the round. The values are sent in a 4-bit analytics field,
    /// so they must stay within 0..15.
    /// </summary>
    public enum CardState
    {
        UnPlayed = 0,
        Passed = 1,
        Error = 2,
        Success = 3,
    }

    /// <summary>
    /// Result of looking for the next card: OK when an unplayed card is found, UNPLAYABLE when only
    /// passed or error cards remain, EMPTY when every card was found.
    /// </summary>
    public enum DeckState
    {
        OK,
        EMPTY,
        UNPLAYABLE,
    }
}
