/*
 * Runs a round-based card-guessing game in which teams take timed turns on a shared deck, and each
 * card ends as success, pass or error. Callers are expected to call StartNewGame first, which
 * resets scores, sets round 1 and picks the deck. Then StartRound starts each round by shuffling
 * and beginning the first turn. Update counts the turn down, and EndTurn raises
 * OnTurnEndedDelegate; NextTurn and StartTurn continue play until the deck is fully guessed, after
 * which EndRound and NextRound follow. m_Cards with its per-card states, the current card and team
 * indexes, and the timing fields are shared by all methods. Every listener delegate is invoked
 * only when it is non-null, and m_stats mirrors each step.
 */
using System.Collections.Generic;
using UnityEngine;
using SolraRix;

using TimesUp;

public class GameController : Singleton<GameController>
{
    /// <summary>
    /// Tag passed to Trace calls from this class.
    /// </summary>
    static string k_tag = "GC";

    /// <summary>
    /// Read by SetTurnDuration in Awake and by NumberOfCards when the deck is picked.
    /// </summary>
    [Tooltip("Mode de jeu")]
    public GameMode m_GameMode;

    /// <summary>
    /// In Awake its count decides how many teams are created; when colors are missing, random ones
    /// are added.
    /// </summary>
    [Tooltip("Couleurs des équipes")]
    public List<Color> m_TeamColors;

    /// <summary>
    /// Indexed by zero-based team index, that is team ID minus 1.
    /// </summary>
    public List<Sprite> m_TeamPictos;

    public CoreDataBaseCtrl m_coreDB;
    public CardsDataBaseCtrl m_cardsDB;


    /// <summary>
    /// Teams get IDs 1..n in creation order, so the team with ID k sits at index k-1.
    /// </summary>
    List<Team> m_Teams;


    /// <summary>
    /// Last result of PrepareNextCard; NextTurn reads it to decide whether the round is over.
    /// </summary>
    DeckState m_deckState;

    /// <summary>
    /// One-based; StartNewGame sets it to 1, and NextRound raises it up to Const.NUMBER_OF_ROUNDS.
    /// </summary>
    int m_CurrentRound;
    public int CurrentRound { get { return m_CurrentRound; } }

    /// <summary>
    /// Time.time seen at the previous Update, used to add up frame deltas into m_ElapsedTime.
    /// </summary>
    float m_LastTime;

    /// <summary>
    /// Last whole second already pushed to the timer display, so UpdateTimer runs at most once per
    /// elapsed second.
    /// </summary>
    int m_LastFloorTime;

    float m_ElapsedTime;

    /// <summary>
    /// Base turn length in seconds, taken from the game mode.
    /// </summary>
    float m_RoundDuration;

    /// <summary>
    /// Time limit of the current turn; it starts at m_RoundDuration and is cut by each player
    /// error.
    /// </summary>
    float m_CurrentRoundDuration;

    /// <summary>
    /// UI hooks. Delegates are multicast, so several listeners can subscribe with +=.
    /// </summary>
    public delegate void OnTurnEnded();
    public OnTurnEnded OnTurnEndedDelegate;
    public delegate void OnTurnChanged();
    public OnTurnChanged OnTurnChangedDelegate;
    public delegate void OnTimerUpdate(int p_Value);
    public OnTimerUpdate OnTimerUpdateDelegate;
    public delegate void OnCardChanged();
    public OnCardChanged OnCardChangedDelegate;


    public delegate void OnRoundEnded();
    public OnRoundEnded OnRoundEndedDelegate;
    public delegate void OnRoundChanged();
    public OnRoundChanged OnRoundChangedDelegate;
    public delegate void OnTeamChanged();
    public OnTeamChanged OnTeamChangedDelegate;
    public delegate void OnPlayerMakeError();

    public OnPlayerMakeError OnPlayerErrorDelegate;
    public delegate void OnScoreChange();
    public OnScoreChange OnScoreChangeDelegate;
    public delegate void OnShowBiography(TUpCard card);
    public OnShowBiography OnShowBiographyDelegate;
    public delegate void OnHideBiography();
    public OnHideBiography OnHideBiographyDelegate;


    public delegate void OnShowGameSettings();
    public OnShowGameSettings OnShowGameSettingsDelegate;

    public delegate void OnHideGameSettings();
    public OnHideGameSettings OnHideGameSettingsDelegate;

    public delegate void OnQuitCurrentParty();
    public OnQuitCurrentParty OnQuitCurrentPartyDelegate;

    /// <summary>
    /// Gates the countdown in Update; it is true from StartTurn until EndTurn, EndRound or
    /// QuitCurrentParty.
    /// </summary>
    bool m_IsPlaying;

    /// <summary>
    /// These sources are played and stopped with no null checks, so all must be assigned.
    /// </summary>
    public AudioSource m_timerSound;
    public AudioSource m_bellSound;
    public AudioSource m_okSound;
    public AudioSource m_koSound;
    public AudioSource m_clickDownSound;
    public AudioSource m_clickUpSound;
    public AudioSource m_endGameJingle;


    /// <summary>
    /// Zero-based index into m_Teams; CurrentTeamID exposes it as a one-based ID.
    /// </summary>
    int m_CurrentTeamIndex;

    /// <summary>
    /// Setting ID 1 stores index 0 and notifies OnTeamChangedDelegate.
    /// </summary>
    public int CurrentTeamID
    {
        get
        {
            return m_CurrentTeamIndex + 1;
        }
        set
        {
            m_CurrentTeamIndex = value - 1;
            if (OnTeamChangedDelegate != null)
            {
                OnTeamChangedDelegate();
            }
        }
    }



    GameStatsController m_stats;

    /// <summary>
    /// Position of the card in play within m_Cards; it is written only through the setter below,
    /// which logs the change and raises OnCardChangedDelegate.
    /// </summary>
    int m_CurrentCardIndex;
    int CurrentCardIndex
    {
        set
        {
            if(UnityEngine.Debug.isDebugBuild) { Trace.TLog(k_tag, "CurrentCardIndex changed from '{0}' to '{1}'.", m_CurrentCardIndex, value); }
            m_CurrentCardIndex = value;
            if (OnCardChangedDelegate != null)
            {
                OnCardChangedDelegate();
            }
        }
    }

    /// <summary>
    /// Built by PickDeckCards. ShuffleDeckCards replaces it with a new list, so a reference
    /// obtained earlier from Cards keeps the old order.
    /// </summary>
    List<TUpCard> m_Cards;
    public List<TUpCard> Cards { get { return m_Cards; } }

    /// <summary>
    /// Cards shown during the current turn; StartTurn clears it, and SetNextCard adds to it.
    /// </summary>
    List<TUpCard> m_TurnCards;

    /// <summary>
    /// The setter pushes each new value to OnTimerUpdateDelegate.
    /// </summary>
    public int CurrentTimer { get { return m_CurrentTimer; }
        set
        {
            m_CurrentTimer = value;
            if (OnTimerUpdateDelegate != null)
            {
                OnTimerUpdateDelegate(m_CurrentTimer);
            }
        }
    }


    int m_CurrentTimer;

    #region PUBLIC INTERFACE

    /// <summary>
    /// Return number of cards left
    /// </summary>
    public int CardsLeft
    {
        get
        {
            // Counts only UnPlayed cards; it returns 0 before any deck exists.
            int cardsLeft = 0;
            if (m_Cards != null)
            {
                foreach (TUpCard card in m_Cards)
                {
                    if (card.state == CardState.UnPlayed)
                    {
                        cardsLeft++;
                    }
                }
            }
            return cardsLeft;
        }
    }

    /// <summary>
    /// Current Card "in game" .
    /// </summary>
    public TUpCard CurrentCard
    {
        get
        {
            // Throws if PickDeckCards found no card at all, because m_Cards is then empty.
            return m_Cards[m_CurrentCardIndex];
        }
    }

    /// <summary>
    /// List of cards used this turn.
    /// </summary>
    public List<TUpCard> TurnCards
    {
        get
        {
            return m_TurnCards;
        }
    }


    public Color CurrentTeamColor
    {
        get
        {
            return m_Teams[m_CurrentTeamIndex].teamColor;
        }
    }


    public Color TeamColor(int teamID)
    {
        // An unknown team ID gives Color.clear.
        Team t = GetTeam(teamID);
        if (t != null)
        {
            return t.teamColor;
        }
        return Color.clear;
    }

    public Sprite CurrentTeamPicto
    {
        get
        {
            // Returns null when no picto is configured for the current team.
            if (m_TeamPictos != null && m_TeamPictos.Count > m_CurrentTeamIndex)
            {
                return m_TeamPictos[m_CurrentTeamIndex];
            }
            return null;
        }
    }


    public Sprite TeamPicto(int teamID)
    {
        // Converts the one-based ID to a list index, so team 3 reads element 2.
        if (m_TeamPictos != null && m_TeamPictos.Count >= teamID)
        {
            return m_TeamPictos[teamID - 1];
        }

        return null;
    }


    #endregion
    void Awake()
    {
        // Runs in Awake so that teams and turn length exist before any other script starts a game.
        CreateTeams(m_TeamColors != null ? m_TeamColors.Count : Const.DEFAULT_NUMBER_OF_TEAM);
        SetTurnDuration();
        m_stats = new GameStatsController();
    }

    void Start()
    {
        // The country is normalized first because the language check that follows depends on it;
        // an unsupported language is then replaced by one valid for that country.
        S_Locate.Instance.SetCurrentCountry(GameVersionSelector.GetSupportedVersion(S_Locate.Instance.CurrentCountry.Alpha2), true);
        if (!GameVersionSelector.IsLanguageSupportedForCountry(S_Locate.Instance.CurrentLanguage.Alpha2, S_Locate.Instance.CurrentCountry.Alpha2))
        {
            S_Locate.Instance.SetCurrentLanguage(GameVersionSelector.GetValidLanguageForCountry(S_Locate.Instance.CurrentCountry.Alpha2), true);
        }
    }

    private void Update()
    {
        if (m_IsPlaying)
        {
            // Adds up Time.time deltas, so the countdown does not advance while Time.timeScale is
            // 0.
            m_ElapsedTime += UnityEngine.Time.time - m_LastTime;
            m_LastTime = UnityEngine.Time.time;
            // Time is up: the countdown sound stops, the bell rings, and the card in play is
            // marked Passed.
            if (m_ElapsedTime >= m_CurrentRoundDuration)
            {
                if(m_timerSound.isPlaying)
                {
                    m_timerSound.Stop();
                }
                m_bellSound.Play();

                m_Cards[m_CurrentCardIndex].state = CardState.Passed;

                // Time's Up During turn, current player lost
                EndTurn();
            }
            else
            {
                if (OnTimerUpdateDelegate != null)
                {
                    // The display changes only when a new whole second is reached; for example, a
                    // 30 s limit at 4.2 s elapsed gives floor 4 > 3, so the timer shows 26.
                    // UpdateTimer, and with it the countdown sound, runs only when a timer
                    // listener exists.
                    int floorTime = (int)UnityEngine.Mathf.Floor(m_ElapsedTime);
                    if (floorTime > m_LastFloorTime)
                    {
                        m_LastFloorTime = floorTime;
                        UpdateTimer();
                    }
                }
            }
        }
    }

    void UpdateTimer()
    {
        // In the last three seconds the sound starts, skipped ahead to match. With 2 s remaining
        // it starts 1 s into the clip.
        if(!m_timerSound.isPlaying && ((m_CurrentRoundDuration - m_ElapsedTime) <= 3f))
        {
            // fade in effect : sound starts at -3 seconds and stop at time's up.
            m_timerSound.time = 3f - (m_CurrentRoundDuration - m_ElapsedTime);
            m_timerSound.Play();
        }

        // Example: a 30 s limit at 27.6 s elapsed shows 3. The clamp keeps it at 0 when errors
        // have cut the limit below the elapsed time.
        CurrentTimer = UnityEngine.Mathf.Max(0, (int)m_CurrentRoundDuration - (int)UnityEngine.Mathf.Floor(m_ElapsedTime));
    }

    public void ShowBiography(TUpCard card)
    {
        if (OnShowBiographyDelegate != null)
        {
            OnShowBiographyDelegate(card);
        }
    }

    public void HideBiography()
    {
        if (OnHideBiographyDelegate != null)
        {
            OnHideBiographyDelegate();
        }
    }

    public void ShowGameSettings()
    {
        if (OnShowGameSettingsDelegate != null)
        {
            OnShowGameSettingsDelegate();
        }
    }

    public void HideGameSettings()
    {
        if (OnHideGameSettingsDelegate != null)
        {
            OnHideGameSettingsDelegate();
        }
    }

    void CreateTeams()
    {
        CreateTeams(Const.DEFAULT_NUMBER_OF_TEAM);
    }
    /// <summary>
    /// Appends teams with IDs 1..p_NumberOfTeams, taking color i for team i+1; the list is not
    /// cleared first.
    /// </summary>
    void CreateTeams(int p_NumberOfTeams)
    {
        if (m_Teams == null)
        {
            m_Teams = new List<Team>();
        }

        for (int i = 0; i < p_NumberOfTeams; i++)
        {
            if (m_TeamColors == null)
            {
                UnityEngine.Debug.LogError("Attention aucune couleurs d'équipes n'est configuré");
                CreateDefaultTeamColors(p_NumberOfTeams);
            }
            else if(i > m_TeamColors.Count)
            {
                UnityEngine.Debug.LogError("Attention pas assez de couleurs d'équipes configurés");
                CreateDefaultTeamColors(p_NumberOfTeams);

            }

            m_Teams.Add(new Team(i + 1, m_TeamColors[i]));

        }
    }

    /// <summary>
    /// Pads m_TeamColors up to p_NumberOfTeams with random opaque colors; when the list is already
    /// long enough, the count is zero or negative and nothing is added.
    /// </summary>
    void CreateDefaultTeamColors(int p_NumberOfTeams)
    {
        if (m_TeamColors == null)
        {
            m_TeamColors = new List<Color>();
        }
        int numberOfNewColors = p_NumberOfTeams - m_TeamColors.Count;
        UnityEngine.Debug.LogWarning("Génération aléatoire de couleurs pour " + numberOfNewColors + " équipes.");
        for (int i = 0; i < numberOfNewColors; i++)
        {
            m_TeamColors.Add(new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
        }
    }

    /// <summary>
    /// Begins a round; the true flag makes StartTurn reset and shuffle the whole deck.
    /// </summary>
    public void StartRound()
    {
        if (m_stats != null)
        {
            m_stats.NewRound();
        }
        StartTurn(true);
    }

    /// <summary>
    /// Past the last round it only raises OnRoundEndedDelegate. Otherwise the round number rises
    /// and the next team (wrapping from the last to 1) opens the new round.
    /// </summary>
    public void NextRound()
    {
        if (m_CurrentRound < Const.NUMBER_OF_ROUNDS)
        {
            m_CurrentRound++;
        }
        else
        {
            if (OnRoundEndedDelegate != null)
            {
                OnRoundEndedDelegate();
            }
            return;
        }
        CurrentTeamID = CurrentTeamID < m_Teams.Count ? CurrentTeamID + 1 : 1;
        if (OnRoundChangedDelegate != null)
        {
            OnRoundChangedDelegate();
        }

    }

    /// <summary>
    /// Stops the countdown, closes the round in the stats, and notifies listeners.
    /// </summary>
    public void EndRound()
    {
        m_IsPlaying = false;
        if (m_stats != null)
        {
            m_stats.EndRound();
        }
        if (OnRoundEndedDelegate != null)
        {
            OnRoundEndedDelegate();
        }
    }

    /// <summary>
    /// An unknown mode logs an error and leaves a zero turn length.
    /// </summary>
    void SetTurnDuration()
    {
        switch (m_GameMode)
        {
            case GameMode.Party:
                m_RoundDuration = Const.PARTY_TURN_TIME;
                break;
            case GameMode.Family:
                m_RoundDuration = Const.FAMILY_TURN_TIME;
                break;
            default:
                UnityEngine.Debug.LogError("Unknow Game Mode Selected !!");
                m_RoundDuration = 0;
                break;
        }
    }

    /// <summary>
    /// On the first turn of a round every card becomes UnPlayed and the deck is shuffled. Otherwise
    /// only Passed and Error cards return to UnPlayed, while Success cards stay guessed.
    /// </summary>
    public void StartTurn(bool p_FirstTurnOfRound = false)
    {
        if (m_TurnCards == null)
        {
            m_TurnCards = new List<TUpCard>();
        }
        m_TurnCards.Clear();
        PrepareDeckCardsStates(p_FirstTurnOfRound);
        if (p_FirstTurnOfRound)
        {
            ShuffleDeckCards();
        }

        // if first turn begins or if current card is already played -> set next card
        // (else keep current card)
        if (p_FirstTurnOfRound || CurrentCard.state != CardState.UnPlayed)
        {
            // A card interrupted by time's up was marked Passed, then reset to UnPlayed above, so
            // it is kept and shown again first in the next turn.
            SetNextCard();
        }
        else
        {
            m_TurnCards.Add(CurrentCard);
        }
        m_ElapsedTime = 0;
        m_LastFloorTime = 0;
        // m_LastTime is reset here so the first Update delta does not include time spent before
        // the turn began.
        m_LastTime = UnityEngine.Time.time;
        m_CurrentRoundDuration = m_RoundDuration;
        CurrentTimer = (int)m_CurrentRoundDuration;
        if (m_stats != null)
        {
            m_stats.NewTurn();
        }
        m_IsPlaying = true;
    }
    /// <summary>
    /// Stops the countdown and its sound, then lets listeners show the end-of-turn screen.
    /// </summary>
    void EndTurn()
    {
        m_IsPlaying = false;
        if(m_timerSound.isPlaying)
        {
            m_timerSound.Stop();
        }

        if (m_stats != null)
        {
            m_stats.EndTurn();
        }
        if (OnTurnEndedDelegate != null)
        {
            OnTurnEndedDelegate();
        }
    }

    public void NextTurn()
    {
        // Only after an EMPTY result is the deck checked again; if it is still EMPTY the round
        // ends and the team is not changed.
        if (m_deckState == DeckState.EMPTY)
        {
            m_deckState = PrepareNextCard();
            if (m_deckState == DeckState.EMPTY)
            {
                EndRound();
                return;
            }
        }
        // Wraps around: with 3 teams, team 3 is followed by team 1.
        CurrentTeamID = CurrentTeamID < m_Teams.Count ? CurrentTeamID + 1 : 1;

        if (OnTurnChangedDelegate != null)
        {
            OnTurnChangedDelegate();
        }

    }

    public void EndGameJingle()
    {
        m_endGameJingle.Play();
    }

    public void TimesUpSound()
    {
        m_bellSound.Play();
    }

    public void ClickDown()
    {
        m_clickDownSound.Play();
    }

    public void ClickUp()
    {
        m_clickUpSound.Play();
    }

    public void OpenMainMenu()
    {
        m_ScreenManager.OpenPanel(m_MainPanelAnimator);
    }

    public ScreenManager m_ScreenManager;
    public Animator m_MainPanelAnimator;

    //Tracking
    public void OnPlayerError()
    {
        // Marks the card as Error and cuts Const.ERROR_TIME_VALUE from this turn's limit (not
        // below 0). UpdateTimer runs right away so the display and the warning sound reflect the
        // shorter limit before the next card is drawn.
        m_koSound.Play();
        CurrentCardPlayed(CardState.Error);
        m_CurrentRoundDuration = UnityEngine.Mathf.Max(0, m_CurrentRoundDuration - Const.ERROR_TIME_VALUE);
        UpdateTimer();
        if(OnPlayerErrorDelegate != null)
        {
            OnPlayerErrorDelegate();
        }
        SetNextCard();
    }

    //Tracking
    public void OnPlayerPass()
    {
        m_koSound.Play();
        // A passed card returns to UnPlayed at the next StartTurn, so it can be played again later
        // in the round.
        CurrentCardPlayed(CardState.Passed);
        SetNextCard();

    }

    //Tracking
    public void OnPlayerSuccess()
    {
        m_okSound.Play();
        // The card must be marked before SetNextCard, which moves m_CurrentCardIndex; AddPoint
        // credits the current team for CurrentRound.
        CurrentCardPlayed(CardState.Success);
        AddPoint();
        SetNextCard();
    }

    void CurrentCardPlayed(CardState p_cardState)
    {
        // Writes the state on the card at the current index and forwards the card to the stats.
        TUpCard card = m_Cards[m_CurrentCardIndex];
        card.state = p_cardState;
        if (m_stats != null)
        {
            m_stats.CardPlayed(card);
        }
    }

    public void TurnStatsValidate()
    {
        if (m_stats != null)
        {
            m_stats.TurnStatsValidate();
        }
    }

    /// <summary>
    /// Resets all team scores, sets team 1 and round 1, and draws a new deck; play starts only with
    /// a later StartRound.
    /// </summary>
    public void StartNewGame()
    {
        foreach (Team team in m_Teams)
        {
            team.ResetScore();
        }

        CurrentTeamID = 1;
        m_CurrentRound = 1;

        if (OnRoundChangedDelegate != null)
        {
            OnRoundChangedDelegate();
        }
        PickDeckCards();

        if (m_stats != null)
        {
            m_stats.NewGame();
        }
    }

    /// <summary>
    /// Halts the countdown and any sound still playing, notifies listeners and stats, then opens
    /// the main menu.
    /// </summary>
    public void QuitCurrentParty()
    {
        m_IsPlaying = false;

        if (m_timerSound.isPlaying)
        {
            m_timerSound.Stop();
        }

        if (m_bellSound.isPlaying)
        {
            m_bellSound.Stop();
        }

        if (m_endGameJingle.isPlaying)
        {
            m_endGameJingle.Stop();
        }
      
        if(OnQuitCurrentPartyDelegate != null)
        {
            OnQuitCurrentPartyDelegate();
        }

        if (m_stats != null)
        {
            m_stats.EndGame();
        }

        OpenMainMenu();
        
    }

    /// <summary>
    /// Any mode other than Family or Party gives a deck size of 0.
    /// </summary>
    int NumberOfCards()
    {
        switch (m_GameMode)
        {
            case GameMode.Family:
                return Const.FAMILY_NUMBER_OF_CARDS;
            case GameMode.Party:
                return Const.PARTY_NUMBER_OF_CARDS;
        }
        return 0;
    }


    /// <summary>
    /// Draws cards without replacement from the packs unlocked for the current country and
    /// language.
    /// </summary>
    void PickDeckCards()
    {
        string[] validCardPacks = Singleton<CardsPackManager>.Instance.GetUnlockedCardsPackByCountryAndLanguage(Singleton<S_Locate>.Instance.CurrentCountry.Alpha2, Singleton<S_Locate>.Instance.CurrentLanguage.Alpha2);

        if(Debug.isDebugBuild)
        {
            Trace.TLog(k_tag, "#############################\nPick the Deck Cards from :");
            for (int i = 0; i < validCardPacks.Length; i++)
            {
                Trace.TLog(k_tag, "\t- {0}", validCardPacks[i]);
            }
            
        }

        List<string> validCards = m_cardsDB.GetCardsList(validCardPacks);
        int numberOfCards = NumberOfCards();
        // Example: with 5 valid cards and a mode size of 40, the deck holds all 5.
        if (validCards.Count < numberOfCards)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(k_tag, "Not enough Cards to play !!\n#############################");
            }
            // The deck is then built from every card there is.
            numberOfCards = validCards.Count;
        }
        if (Debug.isDebugBuild)
        {
            Trace.TLog(k_tag, "Found {0} playable cards.", validCards.Count);
        }
        m_Cards = new List<TUpCard>();
        if (Debug.isDebugBuild)
        {
            Trace.TLog(k_tag, "--------------------------\nCreate Game Deck with {0} cards.", numberOfCards);
        }
        for (int n = 0; n < numberOfCards; n++)
        {
            // The int overload of Random.Range excludes the maximum, so the index is always valid;
            // removing the key afterwards prevents duplicates.
            int randomIndex = UnityEngine.Random.Range(0, validCards.Count);
            if (Debug.isDebugBuild)
            {
                Trace.TLog(k_tag, "Adding -> '{0}'", validCards[randomIndex]);
            }
            // The name comes from the "Nom" field and the biography from "Bio"; the third argument
            // is empty.
            m_Cards.Add(new TUpCard(validCards[randomIndex], m_cardsDB.GetString(validCards[randomIndex], "Nom"), string.Empty, m_cardsDB.GetString(validCards[randomIndex], "Bio")));
            validCards.RemoveAt(randomIndex);
        }
        if (Debug.isDebugBuild)
        {
            Trace.TLog(k_tag, "#############################");
        }
    }

    /// <summary>
    /// An EMPTY or UNPLAYABLE deck ends the turn at once; an OK deck adds the newly selected card
    /// to this turn's list.
    /// </summary>
    void SetNextCard()
    {
        m_deckState = PrepareNextCard();
        switch (m_deckState)
        {
            case DeckState.EMPTY:
            case DeckState.UNPLAYABLE:
                EndTurn();
                break;
            case DeckState.OK:
                m_TurnCards.Add(CurrentCard);
                break;
            default:
                UnityEngine.Debug.LogWarning("NOT IMPLEMENTED : PrepareNextCard return unknow DeckState !");
                break;
        }
    }

    /// <summary>
    /// Scans at most Count cards, starting after the current one and wrapping, so the current card
    /// is checked last. Example: 4 cards, index 2, states [UnPlayed, Success, Success, Passed]
    /// visits 3 (Passed, flagged) and then 0, which is selected. With no UnPlayed card, any Passed
    /// or Error card gives UNPLAYABLE, all Success gives EMPTY, and an empty deck gives EMPTY.
    /// </summary>
    DeckState PrepareNextCard()
    {
        int tmpIndex = m_CurrentCardIndex;
        bool playableCardsAvailable = false;
        for (int i = 0; i < m_Cards.Count; i++)
        {
            tmpIndex = tmpIndex < m_Cards.Count - 1 ? tmpIndex + 1 : 0;
            if (m_Cards[tmpIndex].state == CardState.UnPlayed)
            {
                CurrentCardIndex = tmpIndex;
                return DeckState.OK;
            }
            else if (m_Cards[tmpIndex].state != CardState.Success)
            {
                playableCardsAvailable = true;
            }
        }

        return playableCardsAvailable ? DeckState.UNPLAYABLE : DeckState.EMPTY;
    }

    /// <summary>
    /// Moves cards one by one, each picked at random from those remaining, into a new list.
    /// </summary>
    void ShuffleDeckCards()
    {
        List<TUpCard> tmpList = new List<TUpCard>();
        int tmpRandom = 0;
        while (m_Cards.Count > 0)
        {
            tmpRandom = UnityEngine.Random.Range(0, m_Cards.Count);
            tmpList.Add(m_Cards[tmpRandom]);
            m_Cards.RemoveAt(tmpRandom);
        }
        m_Cards = tmpList;
    }

    void PrepareDeckCardsStates(bool p_ResetAll = false)
    {
        foreach (TUpCard card in m_Cards)
        {
            if (p_ResetAll || card.state != CardState.Success)
            {
                card.state = CardState.UnPlayed;
            }
        }
    }

    /// <summary>
    /// True while any card is not yet guessed; false for a missing deck or a fully guessed one.
    /// </summary>
    public bool IsCardToPlay()
    {
        bool canPlayCards = false;
        if (m_Cards != null)
        {
            foreach (TUpCard card in m_Cards)
            {
                if (card.state != CardState.Success)
                {
                    canPlayCards = true;
                }
            }
        }
        return canPlayCards;
    }

    /// <summary>
    /// roundNumber 0 means the total score; an unknown team logs a warning and scores 0.
    /// </summary>
    public int GetScore(int teamID, int roundNumber = 0)
    {
        Team t = GetTeam(teamID);
        if (t == null)
        {
            UnityEngine.Debug.LogWarning("Team " + teamID + " not found !");
            return 0;
        }
        else if (roundNumber == 0)
        {
            return t.TotalScore;
        }
        return t.GetRoundScore(roundNumber);
    }

    Team GetTeam(int teamID)
    {
        foreach (Team team in m_Teams)
        {
            if (team.teamID == teamID)
            {
                return team;
            }
        }
        return null;
    }

    /// <summary>
    /// Credits the current team for CurrentRound; RemovePoint below undoes one point the same way.
    /// </summary>
    public void AddPoint()
    {
        m_Teams[m_CurrentTeamIndex].AddRoundPoint(CurrentRound);
        if (OnScoreChangeDelegate != null)
        {
            OnScoreChangeDelegate();
        }
    }

    public void RemovePoint()
    {
        m_Teams[m_CurrentTeamIndex].RemoveRoundPoint(CurrentRound);
        if (OnScoreChangeDelegate != null)
        {
            OnScoreChangeDelegate();
        }
    }

    /// <summary>
    /// A team counts as winning unless some team has a higher total, so tied leaders all win. The
    /// result is also true when no teams exist.
    /// </summary>
    public bool IsTeamWinning(int teamID)
    {
        bool isWinning = true;
        if (m_Teams != null)
        {
            int newScore = GetScore(teamID);
            foreach (Team t in m_Teams)
            {
                if (newScore < t.TotalScore)
                {
                    isWinning = false;
                }
            }
        }
        return isWinning;
    }
}
