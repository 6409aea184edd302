/*
 * Fills the between-turns screen when enabled. It shows the current team's picto and colour, a
 * button label formatted with the current team ID, the round title and the round's quick rules
 * from the localised database. Rounds outside 1 to 3 leave the quick rules unchanged and log only
 * in debug builds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;

public class TurnNext : MonoBehaviour {

	public PRIDERELDataBase m_db;
	public TextMeshProUGUI m_MancheTxt;
	public TextMeshProUGUI m_MancheQuickRules;
	public TextMeshProUGUI m_ButtonText;
	public TextMeshProUGUI m_TopBarText;
	public Image m_TeamPicto;

	void OnEnable ()
	{
		SetTurnData(GameController.Instance.CurrentRound);
	}

	void SetTurnData(int round)
	{
		m_TeamPicto.sprite = GameController.Instance.CurrentTeamPicto;
		m_ButtonText.color = GameController.Instance.CurrentTeamColor;

		m_ButtonText.text = string.Format(m_db.GetString("TXT_TeamNextBTN", S_Locate.Instance.CurrentCountry.Alpha2), GameController.Instance.CurrentTeamID);
		m_TopBarText.text = string.Format(m_db.GetString("TXT_Round", S_Locate.Instance.CurrentCountry.Alpha2), round);
		// The body title reuses the already formatted top bar text instead of formatting it again.
		m_MancheTxt.text = m_TopBarText.text;

		switch(round)
		{
			case 1:
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules1", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			case 2:
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules2", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			case 3:
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules3", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			default:
				if(Debug.isDebugBuild)
				{
					Trace.LogError("Turn changed with invalid round number");
				}
				break;
		}
	}

}
