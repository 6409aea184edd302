using UnityEngine;
using TimesUp;
using RandomchaosLtd.SAUIM;
using TMPro;

/// <summary>
/// Lists the game's cards as biography entries and shows or hides a single card's detail through
/// animator triggers.
/// </summary>
public class BioPanel : MonoBehaviour {
	public Transform m_ContentTransform;	// The transform of the content area
	public GameObject m_BioPrefab;	// The prefab to generate for each biography
    public TextMeshProUGUI m_CardTitle;
    public TextMeshProUGUI m_CardBio;

    private SoftMaskScript m_SoftMask;

    // The Animator
    private Animator m_Animator;
    private int m_ShowBioHash;
    private int m_HideBioHash;

	// Use this for initialization
	void Awake () {
        // Take the soft mask of the content
        m_SoftMask = m_ContentTransform.GetComponent<SoftMaskScript>();

        // Take the animator
        m_Animator = GetComponent<Animator>();

		// Set some actions
		GameController.Instance.OnShowBiographyDelegate += OnShowBiography;	// Place the delegate on the show event
        GameController.Instance.OnHideBiographyDelegate += OnHideBiography;

        m_ShowBioHash = Animator.StringToHash("ShowBio");
        m_HideBioHash = Animator.StringToHash("HideBio");
	}

	/// <summary>
	/// Raises the show biography event.
	/// </summary>
	/// <param name="card">Card.</param>
	private void OnShowBiography(TUpCard card)
    {
        m_CardTitle.text = card.title;
        m_CardBio.text = card.bio;
        m_Animator.SetTrigger(m_ShowBioHash);
	}

    private void OnHideBiography()
    {
        m_Animator.SetTrigger(m_HideBioHash);
    }

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable () {
		// The list is rebuilt on every enable, so it reflects the current GameController.Cards.
		ClearContent();
		Populate();
        // The new children get the soft mask applied explicitly. Destroy is deferred to the end of
        // the frame, so the old children are still counted in childCount here.
        if (m_SoftMask != null && m_SoftMask.CascadeToALLChildren)
        {
            for (int i = 0; i < m_ContentTransform.childCount; i++)
            {
                m_SoftMask.SetSAM(m_ContentTransform.GetChild(i));
            }
        }
	}

	/// <summary>
	/// Clears the content.
	/// </summary>
	private void ClearContent(){
		foreach (Transform child in m_ContentTransform) {
			Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// Populate this panel with TuP cards
	/// </summary>
	private void Populate()
    {
        foreach (TUpCard card in GameController.Instance.Cards)
        {
			var biography = Instantiate(m_BioPrefab);
			Biographie bioScript = biography.GetComponent<Biographie> ();
			bioScript.SetCard (card);
			biography.transform.SetParent (m_ContentTransform, false);
		}
	}
}
