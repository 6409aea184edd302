// Stand-in for UnityEngine (the Unity engine's scripting API): Object and GameObject.
// Plain C# objects; PlayerLoop keeps the list of live objects and sends the messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object p_obj)
		{
			return ReferenceEquals(p_obj, null) || p_obj.m_Destroyed;
		}

		public static implicit operator bool(Object p_obj) { return !IsNull(p_obj); }

		public static bool operator ==(Object p_a, Object p_b)
		{
			bool l_aNull = IsNull(p_a), l_bNull = IsNull(p_b);
			if (l_aNull || l_bNull) return l_aNull && l_bNull;
			return ReferenceEquals(p_a, p_b);
		}

		public static bool operator !=(Object p_a, Object p_b) { return !(p_a == p_b); }

		public override bool Equals(object p_other)
		{
			if (p_other == null) return IsNull(this);
			return p_other is Object l_o && this == l_o;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T p_original) where T : Object
		{
			return (T)Cloner.Clone(p_original, null, false, false);
		}

		public static T Instantiate<T>(T p_original, Transform p_parent, bool p_worldPositionStays) where T : Object
		{
			return (T)Cloner.Clone(p_original, p_parent, true, p_worldPositionStays);
		}

		/// Takes effect at the end of the current (or next) PlayerLoop.Frame.
		public static void Destroy(Object p_obj)
		{
			if (IsNull(p_obj)) return;
			PlayerLoop.QueueDestroy(p_obj);
		}

		public static Object FindObjectOfType(Type p_type)
		{
			foreach (GameObject l_go in PlayerLoop.LiveObjects())
			{
				if (!l_go.activeInHierarchy) continue;
				foreach (Component l_c in l_go.m_Components)
					if (!l_c.m_Destroyed && p_type.IsInstanceOfType(l_c)) return l_c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public sealed class GameObject : Object
	{
		internal bool m_ActiveSelf = true;
		internal readonly List<Component> m_Components = new List<Component>();
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string p_name, params Type[] p_components)
		{
			name = p_name;
			// Every object gets a RectTransform here, unlike Unity, where this constructor gives a
			// plain Transform.
			m_Transform = new RectTransform();
			Attach(m_Transform);
			PlayerLoop.Register(this);
			foreach (Type l_t in p_components)
				if (l_t != typeof(Transform) && l_t != typeof(RectTransform)) AddComponent(l_t);
		}

		public Transform transform { get { return m_Transform; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform l_parent = m_Transform.m_Parent;
				return ReferenceEquals(l_parent, null) || l_parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool p_value)
		{
			if (m_Destroyed || m_ActiveSelf == p_value) return;
			m_ActiveSelf = p_value;
			PlayerLoop.RefreshHierarchy(this);
		}

		/// Adds without any message (used by the constructor and Instantiate).
		internal void Attach(Component p_c)
		{
			p_c.m_GameObject = this;
			m_Components.Add(p_c);
			if (p_c is MonoBehaviour l_mb) PlayerLoop.RegisterBehaviour(l_mb);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type p_type)
		{
			Component l_c = (Component)Activator.CreateInstance(p_type, true);
			Attach(l_c);
			if (l_c is MonoBehaviour l_mb) PlayerLoop.Refresh(l_mb);
			return l_c;
		}

		public Component GetComponent(Type p_type)
		{
			foreach (Component l_c in m_Components)
				if (!l_c.m_Destroyed && p_type.IsInstanceOfType(l_c)) return l_c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component l_c in m_Components)
				if (!l_c.m_Destroyed && l_c is T l_t) return l_t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool p_includeInactive = false)
		{
			if (!p_includeInactive && !activeInHierarchy) return default(T);
			T l_found = GetComponent<T>();
			if (l_found != null) return l_found;
			foreach (Transform l_child in m_Transform.m_Children)
			{
				l_found = l_child.gameObject.GetComponentInChildren<T>(p_includeInactive);
				if (l_found != null) return l_found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform l_t = m_Transform; !ReferenceEquals(l_t, null); l_t = l_t.m_Parent)
			{
				T l_found = l_t.gameObject.GetComponent<T>();
				if (l_found != null) return l_found;
			}
			return default(T);
		}

		/// The first active object with this name, in creation order.
		public static GameObject Find(string p_name)
		{
			foreach (GameObject l_go in PlayerLoop.LiveObjects())
				if (l_go.activeInHierarchy && l_go.name == p_name) return l_go;
			return null;
		}
	}
}
