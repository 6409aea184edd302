/*
 * Shows one card's title and, when clicked in Classic mode only, asks the game controller to show
 * that card's biography.
 */
using UnityEngine;
using UnityEngine.UI;
using TimesUp;

public class Biographie : MonoBehaviour {

	public Text m_title;
	private TUpCard m_card;

	public void SetCard(TUpCard card) {
		m_card = card;
		m_title.text = card.title;
	}

	public void OnClickBiography() {
		if (GameController.Instance.m_GameMode == TimesUp.GameMode.Classic) {
			GameController.Instance.ShowBiography (m_card);
		}
	}
}
