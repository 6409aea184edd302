/*
 * Fills the round end screen each time it is enabled. After the last round, when CurrentRound
 * equals Const.NUMBER_OF_ROUNDS, it shows the end-of-game texts and the winner or draw message,
 * and plays the end jingle. Otherwise it shows the round number and the next-round panel. All
 * texts come from the database, keyed by the current country.
 */
using UnityEngine;
using TMPro;
using SolraRix;
using TimesUp;

public class RoundEndPanel : MonoBehaviour
{
    public PRIDERELDataBase m_db;
	public TextMeshProUGUI m_MancheTxt;
	public TextMeshProUGUI m_FinDeManche;
    public TextMeshProUGUI m_TopBarText;

	public GameObject m_NextRoundPanel;
	public GameObject m_EndGamePanel;

	private void OnEnable()
	{
		if (GameController.Instance.CurrentRound == Const.NUMBER_OF_ROUNDS)
		{
            SetEndGameUI();

            GameController.Instance.EndGameJingle();
		}
		else
        {
            SetNextRoundUI();
		}
	}

    private void SetNextRoundUI()
    {
        m_TopBarText.text = m_db.GetString("TXT_EndOfRound", S_Locate.Instance.CurrentCountry.Alpha2);
        // TXT_Round is used as a format string whose placeholder takes CurrentRound, so after the
        // second round it receives 2.
        m_MancheTxt.text = string.Format(m_db.GetString("TXT_Round", S_Locate.Instance.CurrentCountry.Alpha2), GameController.Instance.CurrentRound);
        m_FinDeManche.text = m_db.GetString("TXT_EndOfRound", S_Locate.Instance.CurrentCountry.Alpha2);

        m_EndGamePanel.SetActive(false);
        m_NextRoundPanel.SetActive(true);
    }

    private void SetEndGameUI()
    {
        m_TopBarText.text = m_db.GetString("TXT_EndOfGame", S_Locate.Instance.CurrentCountry.Alpha2);
        m_MancheTxt.text = m_TopBarText.text;

        bool t_team1Winning = GameController.Instance.IsTeamWinning(1);
        bool t_team2Winning = GameController.Instance.IsTeamWinning(2);

        // When both teams report winning, the game is shown as a draw. Otherwise the message names
        // team 1 if it is winning, and team 2 in every other case.
        if (t_team1Winning && t_team2Winning)
		{
            m_FinDeManche.text = m_db.GetString("TXT_DrawGame", S_Locate.Instance.CurrentCountry.Alpha2);
		}
		else
		{
            m_FinDeManche.text = string.Format(m_db.GetString("TXT_Congrats", S_Locate.Instance.CurrentCountry.Alpha2), t_team1Winning ? 1 : 2);
		}

		m_NextRoundPanel.SetActive(false);
		m_EndGamePanel.SetActive(true);
    }
}
