/*
 * Shows one team's score card when enabled: team name, colour and picto, per-round scores and
 * total, all read from GameController for m_TeamID. Rounds not yet reached show a dash instead of
 * a score. Two animator bools drive the winner highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;
using TimesUp;

public class ScoreModule : MonoBehaviour {

	public PRIDERELDataBase m_db;
	public int m_TeamID;
	public Image m_TeamPicto;
	public TextMeshProUGUI m_TeamName;
	public TextMeshProUGUI m_ScoreRound1;
	public TextMeshProUGUI m_ScoreRound2;
	public TextMeshProUGUI m_ScoreRound3;
	public TextMeshProUGUI m_ScoreTotal;
	public Image m_TotalBGImage;
	public Image m_WinBorderImage;

	Animator m_Animator;
	int m_WinnerHash;
	int m_LastRoundHash;

	void Awake ()
	{
		m_WinnerHash = Animator.StringToHash("Winner");
		m_LastRoundHash = Animator.StringToHash("LastRound");

		m_Animator = GetComponent<Animator>();
	}

	void OnEnable ()
	{
		m_TotalBGImage.color = GameController.Instance.TeamColor(m_TeamID);
		m_TeamName.text = string.Format(m_db.GetString("TXT_Team", S_Locate.Instance.CurrentCountry.Alpha2), m_TeamID);
		m_TeamName.color = m_TotalBGImage.color;
		// Same colour as the total background but with alpha 0, so the win border starts
		// invisible.
		m_WinBorderImage.color = new Color(m_TotalBGImage.color.r, m_TotalBGImage.color.g, m_TotalBGImage.color.b, 0f);

		m_TeamPicto.sprite = GameController.Instance.TeamPicto(m_TeamID);
		m_ScoreRound1.text = GameController.Instance.GetScore(m_TeamID, 1).ToString();

		// During round 2, CurrentRound is 2, so rounds 1 and 2 show numbers and round 3 shows a
		// dash.
		if(GameController.Instance.CurrentRound > 1)
		{
			m_ScoreRound2.text = GameController.Instance.GetScore(m_TeamID, 2).ToString();
		}
		else
		{
			m_ScoreRound2.text = "-";
		}

		if(GameController.Instance.CurrentRound > 2)
		{
			m_ScoreRound3.text = GameController.Instance.GetScore(m_TeamID, 3).ToString();
		}
		else
		{
			m_ScoreRound3.text = "-";
		}

		m_ScoreTotal.text = GameController.Instance.GetScore(m_TeamID, 0).ToString();

		if(GameController.Instance.CurrentRound >= Const.NUMBER_OF_ROUNDS)
		{
			// LastRound is only written once CurrentRound reaches NUMBER_OF_ROUNDS (3), so on
			// earlier rounds it keeps its previous value.
			m_Animator.SetBool(m_LastRoundHash, GameController.Instance.IsTeamWinning(m_TeamID));
		}
		m_Animator.SetBool(m_WinnerHash, GameController.Instance.IsTeamWinning(m_TeamID));
	}
}
