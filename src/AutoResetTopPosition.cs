/*
 * Each time the object is enabled, its RectTransform top offset is set back to zero while the
 * horizontal offset is kept.
 */
using UnityEngine;
using RandomchaosLtd.SAUIM;

public class AutoResetTopPosition : MonoBehaviour {

    private RectTransform m_rectTransform;

	private void Awake () {
        m_rectTransform = GetComponent<RectTransform>();	
	}

    private void OnEnable()
    {
        m_rectTransform.offsetMax = new Vector2(m_rectTransform.offsetMax.x, 0);
    }
}
