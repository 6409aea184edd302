/*
 * While enabled, fires the animator's Idle trigger again and again at random intervals between the
 * min and max seconds. Each trigger schedules the next one, and disabling cancels the pending
 * call.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	private Animator m_Animator;
	private int m_IdleHash;

	public float m_MinTimeBetweenIdle = 5f;
	public float m_MaxTimeBetweenIdle = 15f;

	private void Awake() {
		m_Animator = GetComponent<Animator>();
		m_IdleHash = Animator.StringToHash("Idle");
	}

	private void OnEnable() {
		Invoke("IdleTime", Random.Range(m_MinTimeBetweenIdle, m_MaxTimeBetweenIdle) );
	}

	private void OnDisable() {
		CancelInvoke();
	}

	private void IdleTime() {
		m_Animator.SetTrigger(m_IdleHash);
		Invoke("IdleTime", Random.Range(m_MinTimeBetweenIdle, m_MaxTimeBetweenIdle) );
	}
}
