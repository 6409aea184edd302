// Stand-in for UnityEngine (the Unity engine's scripting API): Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, ScriptableObject, Animator, AudioSource and the plain asset types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type p_type) { return m_GameObject.GetComponent(p_type); }
		public T GetComponentInChildren<T>(bool p_includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(p_includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour l_mb) PlayerLoop.Refresh(l_mb);
			}
		}

		public bool isActiveAndEnabled { get { return !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_Running;

		public void Invoke(string p_methodName, float p_time) { PlayerLoop.AddInvoke(this, p_methodName, p_time); }
		public void CancelInvoke() { PlayerLoop.CancelInvokes(this); }

		/// Runs the routine at once up to its first yield; null resumes next frame, WaitForSeconds after
		/// that much scaled time. Returns null (and logs) when the object is inactive, as Unity does.
		public Coroutine StartCoroutine(IEnumerator p_routine) { return PlayerLoop.StartCoroutine(this, p_routine); }
		public void StopCoroutine(Coroutine p_routine) { if (p_routine != null) p_routine.m_Done = true; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		public void SetParent(Transform p_parent) { SetParent(p_parent, true); }

		public void SetParent(Transform p_parent, bool p_worldPositionStays)
		{
			bool l_wasActive = gameObject.activeInHierarchy;
			SetParentSilently(p_parent);
			if (l_wasActive != gameObject.activeInHierarchy) PlayerLoop.RefreshHierarchy(gameObject);
		}

		/// Sets the parent without any message (Instantiate sends them once the copy is complete).
		internal void SetParentSilently(Transform p_parent)
		{
			if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
			m_Parent = p_parent;
			if (!ReferenceEquals(p_parent, null)) p_parent.m_Children.Add(this);
		}

		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int p_index) { return m_Children[p_index]; }

		/// Over a copy of the children, so the loop may reparent or destroy them.
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMax;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type p_type) { return (ScriptableObject)Activator.CreateInstance(p_type, true); }
	}

	/// Keeps its parameters while its object is active, and prints what it is told: "[anim] <object>: Trigger Idle".
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

		/// Stand-in extra: the last trigger fired, and every trigger fired in order.
		/// Not copied by Instantiate.
		[NonSerialized] public string LastTrigger;
		[NonSerialized] public List<string> Triggers = new List<string>();

		public static int StringToHash(string p_name)
		{
			// FNV-1a: stable from run to run.
			uint l_hash = 2166136261;
			foreach (char l_c in p_name) { l_hash ^= l_c; l_hash *= 16777619; }
			int l_id = (int)l_hash;
			lock (s_Names) s_Names[l_id] = p_name;
			return l_id;
		}

		static string NameOf(int p_id)
		{
			lock (s_Names) return s_Names.TryGetValue(p_id, out string l_n) ? l_n : p_id.ToString();
		}

		public void SetTrigger(int p_id)
		{
			LastTrigger = NameOf(p_id);
			Triggers.Add(LastTrigger);
			Console.WriteLine("[anim] " + name + ": Trigger " + LastTrigger);
		}


		public void SetBool(int p_id, bool p_value)
		{
			m_Bools[p_id] = p_value;
			Console.WriteLine("[anim] " + name + ": Bool " + NameOf(p_id) + "=" + (p_value ? "true" : "false"));
		}

		/// Its bools and its last trigger; Triggers keeps the whole history.
		internal void ClearParameters()
		{
			m_Bools.Clear();
			LastTrigger = null;
		}

	}

	/// Plays nothing: prints "[sound] <object> play|stop" and is playing until Stop.
	public class AudioSource : Behaviour
	{
		[NonSerialized] bool m_IsPlaying;
		public float time;

		public bool isPlaying { get { return m_IsPlaying; } }

		public void Play()
		{
			m_IsPlaying = true;
			Console.WriteLine("[sound] " + name + " play");
		}

		public void Stop()
		{
			m_IsPlaying = false;
			time = 0f;
			Console.WriteLine("[sound] " + name + " stop");
		}
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Material() { }
		public Material(Material p_source) { if (p_source != null) name = p_source.name; }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(byte[] p_bytes) { m_Bytes = p_bytes; }

		public byte[] bytes { get { return m_Bytes; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float p_seconds) { m_Seconds = p_seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal double m_ResumeTime;
		internal Coroutine m_WaitingOn;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string p_tooltip) { tooltip = p_tooltip; }
	}
}
