/*
 * Shows the end-of-turn summary: the round title and quick rules, one Proposition entry for each
 * turn card that was played, and the count of cards in Success state. On enable it clears the
 * content list, rebuilds it from GameController.TurnCards and refreshes the count. When a soft
 * mask cascades to all children, it also applies that mask to each entry. OnValidate hands control
 * back to GameController for the next turn or the end of the round.
 */
using UnityEngine;
using TMPro;
using SolraRix;
using TimesUp;

public class TurnStats : MonoBehaviour {

	public PRIDERELDataBase m_db;
	public TextMeshProUGUI m_MancheTxt;
	public TextMeshProUGUI m_MancheQuickRules;
	public TextMeshProUGUI m_MotsTrouve;
	public TextMeshProUGUI m_TopBarText;
	public Transform m_ContentTransform;
	RandomchaosLtd.SAUIM.SoftMaskScript m_SoftMask;

	public GameObject m_PropositionPrefab;

	void Awake ()
	{
		m_SoftMask = m_ContentTransform.GetComponent<RandomchaosLtd.SAUIM.SoftMaskScript>();
		GameController.Instance.OnScoreChangeDelegate += OnScoreChange;
	}

	void OnEnable ()
	{
		SetTurnData(GameController.Instance.CurrentRound);
		// Clearing first keeps entries from an earlier turn from piling up. Destroy takes effect
		// at the end of the frame, so the childCount loop below may still include them.
		ClearContent();
		Populate();
		OnScoreChange();

		if(m_SoftMask != null && m_SoftMask.CascadeToALLChildren)
		{
			for(int i=0; i < m_ContentTransform.childCount; ++i)
			{
			 	m_SoftMask.SetSAM(m_ContentTransform.GetChild(i));
			} 
		}
	}

	void SetTurnData(int round)
	{
		m_TopBarText.text = string.Format(m_db.GetString("TXT_Round", S_Locate.Instance.CurrentCountry.Alpha2), round);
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


	void ClearContent()
	{
		foreach(Transform child in m_ContentTransform)
		{
			Destroy(child.gameObject);
		}
	}

	void Populate()
	{
		foreach(TUpCard card in GameController.Instance.TurnCards)
		{
			// Only cards whose state has left UnPlayed are listed; with 5 turn cards of which 2
			// are still unplayed, 3 entries appear.
			if(card.state != CardState.UnPlayed)
			{
				GameObject go = Instantiate(m_PropositionPrefab);
				Proposition prop = go.GetComponent<Proposition>();
				prop.SetCard(card);
				go.transform.SetParent(m_ContentTransform, false);
			}
		}
	}

	int GetCurrentTurnPoints()
	{
		int score = 0;
		
		foreach(TUpCard card in GameController.Instance.TurnCards)
		{
			// Counts only Success cards, so 3 listed entries with one in another state give a
			// count of 2.
			if(card.state == CardState.Success)
				score++;
		}

		return score;
	}

	void OnScoreChange()
	{
		m_MotsTrouve.text = string.Format(m_db.GetString("TXT_RoundStatsWordsFound", S_Locate.Instance.CurrentCountry.Alpha2), GetCurrentTurnPoints());
	}

	public void OnValidate()
	{
		if (GameController.Instance == null)
			return;
			
		GameController.Instance.TurnStatsValidate();
		
		// Each validation is followed by exactly one of NextTurn or EndRound.
		if(GameController.Instance.IsCardToPlay())
		{
			GameController.Instance.NextTurn();
		}
		else
		{
			GameController.Instance.EndRound();
		}
	}

}
