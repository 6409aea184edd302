// Stand-in for UnityEngine.UI (the engine's UI components): Graphic, Text, Image, Selectable,
// Button, Toggle and ToggleGroup. Nothing is drawn; Press() stands in for a tap.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		/// Stand-in extra: a tap. If active in hierarchy and interactable, invokes onClick.
		public void Press()
		{
			if (!isActiveAndEnabled || !interactable) return;
			PlayerLoop.Guard(m_OnClick.Invoke);
		}
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] ToggleGroup m_Group;
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleGroup group { get { return m_Group; } set { m_Group = value; } }
		public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		/// Turning it on turns the others of its group off; a change fires onValueChanged.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				m_OnValueChanged.Invoke(value);
			}
		}

		/// Stand-in extra: a tap. If active and interactable, flips isOn, except that a toggle of a
		/// group that doesn't allow switching off stays on.
		public void Press()
		{
			if (!isActiveAndEnabled || !interactable) return;
			if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff) return;
			PlayerLoop.Guard(() => isOn = !isOn);
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		internal void NotifyToggleOn(Toggle p_on)
		{
			foreach (Toggle l_t in Members())
				if (!ReferenceEquals(l_t, p_on) && l_t.isOn) l_t.isOn = false;
		}

		/// The toggles of this group that are on (creation order).
		public IEnumerable<Toggle> ActiveToggles()
		{
			List<Toggle> l_on = new List<Toggle>();
			foreach (Toggle l_t in Members())
				if (l_t.isOn) l_on.Add(l_t);
			return l_on;
		}

		List<Toggle> Members()
		{
			List<Toggle> l_members = new List<Toggle>();
			foreach (MonoBehaviour l_mb in PlayerLoop.LiveBehaviours())
				if (l_mb is Toggle l_t && !l_t.m_Destroyed && ReferenceEquals(l_t.group, this)) l_members.Add(l_t);
			return l_members;
		}
	}
}
