/*
 * Displays a running turn: quick rules for the round in the top bar, team colour and picto, time
 * left, current card title and cards left. It subscribes to GameController's timer, card and error
 * delegates in Awake. On enable it calls the same handlers once, so the panel is current before
 * the next event arrives. OnPlayerError fires the Error animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;

public class TurnPanel : MonoBehaviour {

	public Image m_TeamColorBar;
	public Image m_TeamPicto;
	public GameObject m_ErrorButton;
	public GameObject m_PassButton;

	public PRIDERELDataBase m_db;
	public TextMeshProUGUI m_TimeLeft;
	public TextMeshProUGUI m_CardTitle;
	public TextMeshProUGUI m_CardLeft;
	public TextMeshProUGUI m_TopBarText;

	Animator m_Animator;
	int m_ErrorHash;

	void Awake ()
	{
		m_Animator = GetComponent<Animator>();
		m_ErrorHash = Animator.StringToHash("Error");

		// Subscribed once in Awake, not on each enable, so these handlers also run while the panel
		// is inactive.
		GameController.Instance.OnTimerUpdateDelegate += OnTimerUpdate;
		GameController.Instance.OnCardChangedDelegate += OnCardChanged;
		GameController.Instance.OnPlayerErrorDelegate += OnPlayerError;
	}

	void OnEnable ()
	{
		SetTurnData(GameController.Instance.CurrentRound);
		OnTimerUpdate(GameController.Instance.CurrentTimer);
		OnCardChanged();

		// Only round 1 in Party mode shows the error button instead of pass.
		if(GameController.Instance.m_GameMode == TimesUp.GameMode.Party && GameController.Instance.CurrentRound == 1)
		{
			SetErrorUI();
		}
		else
		{
			SetPassUI();
		}
	}

	void SetTurnData(int round)
	{
		switch(round)
		{
			case 1:
				m_TopBarText.text = m_db.GetString("TXT_RoundQuickRules1", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			case 2:
				m_TopBarText.text = m_db.GetString("TXT_RoundQuickRules2", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			case 3:
				m_TopBarText.text = m_db.GetString("TXT_RoundQuickRules3", S_Locate.Instance.CurrentCountry.Alpha2);
				break;
			default:
				if(Debug.isDebugBuild)
				{
					Trace.LogError("Turn changed with invalid round number");
				}
				break;
		}

		m_TeamColorBar.color = GameController.Instance.CurrentTeamColor;
		m_TeamPicto.sprite = GameController.Instance.CurrentTeamPicto;
	}

	void SetErrorUI()
	{
		// The two buttons are exclusive; each setter turns one off and the other on.
		m_PassButton.SetActive(false);
		m_ErrorButton.SetActive(true);
	}

	void SetPassUI()
	{
		m_ErrorButton.SetActive(false);
		m_PassButton.SetActive(true);
	}

	public void OnTimerUpdate(int p_Value)
	{
		// A value of 25 shows as 25'' on the timer label.
		m_TimeLeft.text = p_Value + "''";
	}

	public void OnCardChanged()
	{
		m_CardTitle.text = GameController.Instance.CurrentCard.title;
		m_CardLeft.text = GameController.Instance.CardsLeft.ToString();
	}

	public void OnPlayerError()
	{
		m_Animator.SetTrigger(m_ErrorHash);
	}
}
