// Stand-in for UnityEngine.Events (the Unity engine's event types): UnityAction and UnityEvent.
// Listeners are plain delegates; Instantiate re-targets those that point into the copied hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> m_Listeners = new List<Delegate>();

		/// Instantiate: a new event of the same type whose listeners went through p_retarget.
		internal UnityEventBase CloneRetargeted(Func<Delegate, Delegate> p_retarget)
		{
			UnityEventBase l_copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate l_d in m_Listeners) l_copy.m_Listeners.Add(p_retarget(l_d));
			return l_copy;
		}

		public void RemoveAllListeners() { m_Listeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction p_call) { m_Listeners.Add(p_call); }
		public void RemoveListener(UnityAction p_call) { m_Listeners.Remove(p_call); }

		public void Invoke()
		{
			foreach (Delegate l_d in m_Listeners.ToArray()) ((UnityAction)l_d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> p_call) { m_Listeners.Add(p_call); }
		public void RemoveListener(UnityAction<T0> p_call) { m_Listeners.Remove(p_call); }

		public void Invoke(T0 p_arg0)
		{
			foreach (Delegate l_d in m_Listeners.ToArray()) ((UnityAction<T0>)l_d)(p_arg0);
		}
	}
}
