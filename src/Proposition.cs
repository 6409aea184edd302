/*
 * Row for one card that toggles whether the card counted. Each press flips the card's state
 * between Success and Error, adds or removes one point through the game controller, and then
 * refreshes the sprites and text colour.
 */
using UnityEngine;
using UnityEngine.UI;
using TimesUp;

public class Proposition : MonoBehaviour {

	public Color m_YesTextColor;
	public Color m_NoTextColor;
	public Text m_CardName;

	public Sprite m_YesSprite;
	public Sprite m_NoSprite;
	public Image m_StatusBtnImg;

	public Sprite m_YesBackground;
	public Sprite m_NoBackground;
	public Image m_BackgroundImg;

	private TUpCard m_Card;

	// Assigne une carte à une proposition
	public void SetCard(TUpCard card) {
		m_Card = card;
		m_CardName.text = card.title;
		UpdateVisualState ();
	}

	// La réponse est venu
	public void OnButtonPressed() {
		if (m_Card == null) {
			return;
		}

		// switch de la réponse
		if (m_Card.state != CardState.Success) {
			m_Card.state = CardState.Success;
			// Ajoute un point
			GameController.Instance.AddPoint ();
		} else {
			m_Card.state = CardState.Error;
			GameController.Instance.RemovePoint ();
		}

		UpdateVisualState ();

	}

	private void UpdateVisualState() {
		if (m_Card.state == CardState.Success) {
			m_StatusBtnImg.sprite = m_YesSprite;
			m_BackgroundImg.sprite = m_YesBackground;
			m_CardName.color = m_YesTextColor;

		} else {
			m_StatusBtnImg.sprite = m_NoSprite;
			m_BackgroundImg.sprite = m_NoBackground;
			m_CardName.color = m_NoTextColor;
		}
	}

}
