using UnityEngine;

/// <summary>
/// Shows one panel at a time: opening a panel closes the one that was open. Each panel has an
/// Animator whose "Open" bool plays its opening and closing.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    /// <summary>
    /// Panel opened each time this manager is enabled. May be left empty.
    /// </summary>
    public Animator m_InitiallyOpen;

    private static readonly int k_OpenParameterId = Animator.StringToHash("Open");

    /// <summary>
    /// The panel open now, null when none is.
    /// </summary>
    private Animator m_Open;

    private void OnEnable()
    {
        if (m_InitiallyOpen == null)
            return;

        OpenPanel(m_InitiallyOpen);
    }

    /// <summary>
    /// Activates the panel, closes the one that was open and sets the panel's "Open" bool. A panel
    /// already open is shown again, since its GameObject may have been deactivated from outside.
    /// </summary>
    public void OpenPanel(Animator p_anim)
    {
        p_anim.gameObject.SetActive(true);

        if (m_Open != p_anim)
        {
            CloseCurrent();
            m_Open = p_anim;
        }

        m_Open.SetBool(k_OpenParameterId, true);
    }

    /// <summary>
    /// Clears the open panel's "Open" bool, deactivates it and forgets it. Does nothing when no
    /// panel is open.
    /// </summary>
    public void CloseCurrent()
    {
        if (m_Open == null)
            return;

        m_Open.SetBool(k_OpenParameterId, false);
        m_Open.gameObject.SetActive(false);
        m_Open = null;
    }
}
