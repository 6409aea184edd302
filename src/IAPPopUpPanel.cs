/*
 * Pop-up for one purchasable cards pack. SetCardsPack fills the image, title, description and
 * price from the purchaser's IAP data for the pack. HandleClickToBuy raises
 * OnClickToBuyHandleDelegate with the stored pack so a listener can carry out the purchase.
 * SetCardsPack must therefore run before a buy click.
 */
using UnityEngine;
using SolraRix;
using TMPro;
using UnityEngine.UI;

public class IAPPopUpPanel : MonoBehaviour
{
    public delegate void OnClickToBuy(CardsPack p_cardsPack);
    public OnClickToBuy OnClickToBuyHandleDelegate; 
    public Image m_IAPImage;
    public TextMeshProUGUI m_IAPTitle;
    public TextMeshProUGUI m_IAPDesc;
    public TextMeshProUGUI m_IAPPrice;
    public PRIDERELDataBase m_db;

    private IAPObject m_IAPObject;
    private CardsPack m_cardsPack;

    /// <summary>
    /// Sets the cards pack to display.
    /// </summary>
    /// <param name="p_cardsPack">P cards pack.</param>
    /// <param name="p_autoShow">If set to <c>true</c> the pop up is shown.</param>
    public void SetCardsPack(CardsPack p_cardsPack, bool p_autoShow = false)
    {
        m_cardsPack = p_cardsPack;

        m_IAPObject = S_Purchaser.Instance.GetUpdatedIAP(m_cardsPack.UnityIAPID);

        m_IAPImage.sprite = m_IAPObject.picture;

        m_IAPTitle.text = m_IAPObject.objectName;
        m_IAPDesc.text = m_IAPObject.description;
        // The price line joins the TXT_Buy text for the current country with the store price
        // string, giving "<buy text> (<price>)".
        m_IAPPrice.text = string.Format("{0} ({1})", m_db.GetString("TXT_Buy", S_Locate.Instance.CurrentCountry.Alpha2), m_IAPObject.priceString);

        // Without p_autoShow the fields are refreshed, but the pop-up's active state is left as it
        // was.
        if(p_autoShow)
        {
            gameObject.SetActive(true);
        }
    }

    public void HandleClickToBuy()
    {
        // Signal the event wanted to buy the pack
        if (OnClickToBuyHandleDelegate != null)
        {
            OnClickToBuyHandleDelegate(m_cardsPack);
        } else
        {
            Trace.LogWarning("No listener on OnClickToBuyHandleDelegate on pack {0} {1}", m_cardsPack.CountryID, m_cardsPack.PackID);
        }
    }
}
