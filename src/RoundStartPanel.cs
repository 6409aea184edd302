/*
 * Fills the round-start screen each time it is enabled. It reads the current round, team picto,
 * colour and ID from GameController, and localised strings from the database for the current
 * country. SetRoundData formats the round title once and copies it to the body title. It then
 * picks the per-round image, picto pivot and rules texts for rounds 1 to 3. Any other round leaves
 * those as they were and only logs in debug builds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;

public class RoundStartPanel : MonoBehaviour {

	public PRIDERELDataBase m_db;

	public Sprite m_Round1Image;
	public Sprite m_Round2Image;
	public Sprite m_Round3Image;
	public Sprite m_Round1Picto;
	public Sprite m_Round2Picto;
	public Sprite m_Round3Picto;
	
	public Image m_RoundPicto;
	RectTransform m_RoundPictoRectTransform;
	
	public TextMeshProUGUI m_MancheTxt;
	public TextMeshProUGUI m_MancheQuickRules;
	public TextMeshProUGUI m_MancheRules;

	public Image m_ButtonPicto;
	public TextMeshProUGUI m_ButtonTxt;
	public TextMeshProUGUI m_TopBarText;

	S_Locate m_sLocate;

	void Awake ()
	{
		// Cached once because SetRoundData changes this picto's pivot on every enable.
		m_RoundPictoRectTransform = m_RoundPicto.GetComponent<RectTransform>();
	}

	void OnEnable()
	{
		m_sLocate = S_Locate.Instance;

		SetRoundData(GameController.Instance.CurrentRound);
	}

	void SetRoundData(int round)
	{
		m_ButtonPicto.sprite = GameController.Instance.CurrentTeamPicto;
		m_ButtonTxt.color = GameController.Instance.CurrentTeamColor;

		// TXT_Round is used as a format string with the round number as its argument, so on round
		// 2 any {0} in it becomes 2.
		m_TopBarText.text = string.Format(m_db.GetString("TXT_Round", m_sLocate.CurrentCountry.Alpha2), round);
		m_MancheTxt.text = m_TopBarText.text;
		m_ButtonTxt.text = string.Format(m_db.GetString("TXT_TeamStartBTN", m_sLocate.CurrentCountry.Alpha2), GameController.Instance.CurrentTeamID);
		
		// process round picto
		// =========
		switch(round)
		{
			case 1:
				SetRoundPicto(m_Round1Image);
				// Each round sets its own horizontal pivot, so a previous round's value never
				// carries over within rounds 1 to 3.
				m_RoundPictoRectTransform.pivot = new Vector2(0.32f, 0.5f);
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules1", m_sLocate.CurrentCountry.Alpha2);
				m_MancheRules.text = m_db.GetString("TXT_RoundRules1", m_sLocate.CurrentCountry.Alpha2);
				break;
			case 2:
				SetRoundPicto(m_Round2Image);
				m_RoundPictoRectTransform.pivot = new Vector2(0.45f, 0.5f);
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules2", m_sLocate.CurrentCountry.Alpha2);
				m_MancheRules.text = m_db.GetString("TXT_RoundRules2", m_sLocate.CurrentCountry.Alpha2);
				break;
			case 3:
				SetRoundPicto(m_Round3Image);
				m_RoundPictoRectTransform.pivot = new Vector2(0.5f, 0.5f);
				m_MancheQuickRules.text = m_db.GetString("TXT_RoundQuickRules3", m_sLocate.CurrentCountry.Alpha2);
				m_MancheRules.text = m_db.GetString("TXT_RoundRules3", m_sLocate.CurrentCountry.Alpha2);
				break;
			default:
				if(Debug.isDebugBuild)
				{
					Trace.LogError("Turn changed with invalid round number");
				}
				break;
		}
	}

	void SetRoundPicto(Sprite sprite)
	{
		m_RoundPicto.sprite = sprite;
	}

}
