//---------------------------------------------------------
// Codes of the game editions sent in the analytics events. 0 is kept for an unknown country, and
// every code must fit the 8-bit country field of TurnStats.
//---------------------------------------------------------
public enum ECountryCodes
{
    UNDEFINED = 0,
    FR,
    GR,
    PL,
    IT,
    NL,
    ES,
    ESCA,
    CA
}
