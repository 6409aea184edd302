/*
 * Store button for one cards pack. It shows the pack's unlocked or locked sprite depending on
 * whether the pack is available, and raises OnClickOnPackDelegate with its pack when clicked.
 */
using UnityEngine;
using SolraRix;
using UnityEngine.UI;
using TMPro;

public class PackButton : MonoBehaviour {

    public delegate void OnClickOnPack(CardsPack p_cardsPack);
    public OnClickOnPack OnClickOnPackDelegate;
    public Image m_Image;
    public TMP_Text m_TxtPrice;
    public GameObject m_PnlPrice;
    public Button m_button;

    private CardsPack m_cardsPack;

    /// <summary>
    /// Sets the CardsPack to display.
    /// </summary>
    /// <param name="p_cardsPack">P cards pack.</param>
    public void SetCardsPack(CardsPack p_cardsPack)
    {
        m_cardsPack = p_cardsPack;

        // An available pack shows its unlocked sprite, cannot be clicked and hides the price
        // panel. An unavailable pack shows the locked sprite and its price, and stays clickable.
        bool t_available = Singleton<CardsPackManager>.Instance.IsCardPackAvailable(m_cardsPack);

        m_Image.sprite = t_available ? m_cardsPack.SpriteUnlock : m_cardsPack.SpriteLock;
        m_button.interactable = !t_available;

        m_TxtPrice.text = CardsPackManager.Instance.GetStringPriceStore(m_cardsPack);
        m_PnlPrice.SetActive(!t_available);
    }

    public void ClickOnPack()
    {
        // Signal the event wanted to buy the pack
        if(OnClickOnPackDelegate != null)
        {
            OnClickOnPackDelegate(m_cardsPack);
        } else
        {
            Trace.LogWarning("No listener on OnClickOnPackDelegate on pack {0} {1}", m_cardsPack.CountryID, m_cardsPack.PackID);
        }
    }
}
