// Stand-in for UnityEngine (the Unity engine's scripting API): the engine's player loop, which the
// host and the tests drive by hand. PlayerLoop is NOT a Unity API; it keeps the live objects, sends
// the messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), runs Invokes and coroutines,
// and applies deferred Destroy. Cloner does Object.Instantiate.
#pragma warning disable SYSLIB0050 // reads the [Serializable] / [NonSerialized] flags, as the engine does
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		sealed class PendingInvoke
		{
			public MonoBehaviour m_Owner;
			public string m_Method;
			public double m_Due;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_Destroys = new List<Object>();
		static List<Action> s_Posted = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool s_InScene;

		/// Stand-in extra: every exception thrown by a message, Invoke, coroutine or button press. The
		/// loop logs it and goes on, as Unity does; a test may check that this stays empty.
		public static readonly List<Exception> Errors = new List<Exception>();

		// ---- driver API (host and tests) ----

		/// Forgets every object (no messages; each one now equals null), Time.time = 0,
		/// Time.timeScale = 1, and clears pending Invokes, coroutines, destroys and store answers.
		public static void Reset()
		{
			foreach (GameObject l_go in s_Objects)
			{
				l_go.m_Destroyed = true;
				foreach (Component l_c in l_go.m_Components) l_c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_Posted.Clear();
			Errors.Clear();
			s_InScene = false;
			Time.Reset();
		}

		/// Until EndScene, AddComponent and SetActive send no Awake/OnEnable.
		public static void BeginScene() { s_InScene = true; }

		/// The scene loads: every object active in hierarchy (creation order) gets Awake then
		/// OnEnable on each component. Start comes before the first Update.
		public static void EndScene()
		{
			s_InScene = false;
			foreach (GameObject l_go in s_Objects.ToArray())
			{
				if (l_go.m_Destroyed) continue;
				foreach (Component l_c in l_go.m_Components.ToArray())
					if (l_c is MonoBehaviour l_mb) Refresh(l_mb);
			}
		}

		/// One frame: Time, pending Starts, Updates, due Invokes, due coroutines, store/social answers
		/// posted in an earlier frame, then deferred Destroy.
		public static void Frame(float p_dt)
		{
			Time.Advance(p_dt);

			foreach (MonoBehaviour l_mb in s_Behaviours.ToArray())
			{
				if (l_mb.m_Destroyed || !l_mb.m_Running || l_mb.m_Started) continue;
				l_mb.m_Started = true;
				Send(l_mb, "Start");
			}

			foreach (MonoBehaviour l_mb in s_Behaviours.ToArray())
				if (!l_mb.m_Destroyed && l_mb.m_Running && l_mb.m_Started) Send(l_mb, "Update");

			RunInvokes();
			RunCoroutines();

			List<Action> l_posted = s_Posted;
			s_Posted = new List<Action>();
			foreach (Action l_a in l_posted) Guard(l_a);

			ApplyDestroys();
		}

		/// Frames of p_step until p_seconds of unscaled time have passed.
		public static void Run(float p_seconds, float p_step = 0.1f)
		{
			double l_left = p_seconds;
			while (l_left > 1e-6)
			{
				float l_dt = (float)Math.Min(p_step, l_left);
				Frame(l_dt);
				l_left -= l_dt;
			}
		}

		/// Calls a message on every active and enabled behaviour that has it.
		public static void Broadcast(string p_message, params object[] p_args)
		{
			foreach (MonoBehaviour l_mb in s_Behaviours.ToArray())
				if (!l_mb.m_Destroyed && l_mb.m_Running) Send(l_mb, p_message, p_args);
		}

		/// The scene's root objects (no parent), in creation order, for the host's screen.
		public static List<GameObject> Roots()
		{
			return s_Objects.FindAll(p_go => !p_go.m_Destroyed && p_go.transform.parent == null);
		}

		// ---- internals used by the other stand-ins ----

		internal static void Register(GameObject p_go) { s_Objects.Add(p_go); }
		internal static void RegisterBehaviour(MonoBehaviour p_mb) { s_Behaviours.Add(p_mb); }
		internal static GameObject[] LiveObjects() { return s_Objects.ToArray(); }
		internal static MonoBehaviour[] LiveBehaviours() { return s_Behaviours.ToArray(); }

		/// Runs p_action at the next Frame (a store or SDK answering later, not during the call).
		internal static void Post(Action p_action) { s_Posted.Add(p_action); }

		internal static void Guard(Action p_action)
		{
			try { p_action(); }
			catch (Exception l_e) { Report(l_e); }
		}

		static void Report(Exception p_e)
		{
			if (p_e is TargetInvocationException && p_e.InnerException != null) p_e = p_e.InnerException;
			Errors.Add(p_e);
			Debug.LogException(p_e);
		}

		/// Awake / OnEnable / OnDisable as the behaviour's state now requires.
		internal static void Refresh(MonoBehaviour p_mb)
		{
			if (s_InScene || p_mb.m_Destroyed) return;
			GameObject l_go = p_mb.gameObject;
			if (!p_mb.m_Awoken && l_go.activeInHierarchy)
			{
				p_mb.m_Awoken = true;
				Send(p_mb, "Awake");
			}
			bool l_run = !p_mb.m_Destroyed && p_mb.m_Awoken && p_mb.enabled && l_go.activeInHierarchy;
			if (l_run && !p_mb.m_Running)
			{
				p_mb.m_Running = true;
				Send(p_mb, "OnEnable");
			}
			else if (!l_run && p_mb.m_Running)
			{
				Stop(p_mb, !l_go.activeInHierarchy);
			}
		}

		static void Stop(MonoBehaviour p_mb, bool p_stopWork)
		{
			p_mb.m_Running = false;
			if (p_stopWork)
			{
				// Unity stops coroutines when the object is deactivated; invokes on an object that is
				// gone don't run either.
				StopCoroutines(p_mb);
				CancelInvokes(p_mb);
			}
			Send(p_mb, "OnDisable");
		}

		/// The object and its children, parents first. An Animator that stops being active in the
		/// hierarchy goes back to its default state, as Unity's does by default.
		internal static void RefreshHierarchy(GameObject p_go)
		{
			if (s_InScene) return;
			foreach (Component l_c in p_go.m_Components.ToArray())
				if (l_c is MonoBehaviour l_mb) Refresh(l_mb);
				else if (l_c is Animator l_animator && !p_go.activeInHierarchy) l_animator.ClearParameters();
			foreach (Transform l_child in p_go.transform.m_Children.ToArray())
				RefreshHierarchy(l_child.gameObject);
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type p_type, string p_name, int p_argCount)
		{
			var l_key = (p_type, p_name, p_argCount);
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(l_key, out MethodInfo l_found)) return l_found;
				for (Type l_t = p_type; l_t != null && l_found == null; l_t = l_t.BaseType)
				{
					foreach (MethodInfo l_m in l_t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (l_m.Name == p_name && l_m.GetParameters().Length == p_argCount && !l_m.ContainsGenericParameters)
						{
							l_found = l_m;
							break;
						}
					}
				}
				s_Methods[l_key] = l_found;
				return l_found;
			}
		}

		internal static bool Send(MonoBehaviour p_mb, string p_message, params object[] p_args)
		{
			MethodInfo l_m = FindMethod(p_mb.GetType(), p_message, p_args.Length);
			if (l_m == null) return false;
			try
			{
				object l_result = l_m.Invoke(p_mb, p_args);
				// "IEnumerator Start()" runs as a coroutine, as in Unity.
				if (l_result is IEnumerator l_routine) StartCoroutine(p_mb, l_routine);
			}
			catch (Exception l_e) { Report(l_e); }
			return true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour p_mb, string p_method, float p_delay)
		{
			s_Invokes.Add(new PendingInvoke { m_Owner = p_mb, m_Method = p_method, m_Due = Time.s_Time + p_delay });
		}

		internal static void CancelInvokes(MonoBehaviour p_mb)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.m_Owner, p_mb));
		}

		static void RunInvokes()
		{
			while (true)
			{
				PendingInvoke l_next = null;
				foreach (PendingInvoke l_i in s_Invokes)
					if (l_i.m_Due <= Time.s_Time + 1e-5 && (l_next == null || l_i.m_Due < l_next.m_Due)) l_next = l_i;
				if (l_next == null) return;
				s_Invokes.Remove(l_next);
				if (l_next.m_Owner.m_Destroyed || !l_next.m_Owner.gameObject.activeInHierarchy) continue;
				if (!Send(l_next.m_Owner, l_next.m_Method))
					Debug.LogError("Trying to Invoke method: " + l_next.m_Owner.GetType().Name + "." + l_next.m_Method + " couldn't be called.");
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour p_mb, IEnumerator p_routine)
		{
			if (p_mb.m_Destroyed || !p_mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + p_mb.name + "' is inactive!");
				return null;
			}
			Coroutine l_c = new Coroutine { m_Owner = p_mb, m_Routine = p_routine };
			Step(l_c);
			if (!l_c.m_Done) s_Coroutines.Add(l_c);
			return l_c;
		}

		internal static void StopCoroutines(MonoBehaviour p_mb)
		{
			foreach (Coroutine l_c in s_Coroutines)
				if (ReferenceEquals(l_c.m_Owner, p_mb)) l_c.m_Done = true;
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void Step(Coroutine p_c)
		{
			bool l_more;
			try { l_more = p_c.m_Routine.MoveNext(); }
			catch (Exception l_e) { Report(l_e); l_more = false; }
			if (!l_more) { p_c.m_Done = true; return; }
			object l_y = p_c.m_Routine.Current;
			p_c.m_ResumeFrame = Time.frameCount + 1;
			p_c.m_ResumeTime = 0;
			p_c.m_WaitingOn = null;
			if (l_y is WaitForSeconds l_w) p_c.m_ResumeTime = Time.s_Time + l_w.m_Seconds;
			else if (l_y is Coroutine l_other) p_c.m_WaitingOn = l_other;
			else if (l_y is IEnumerator l_nested) p_c.m_WaitingOn = StartCoroutine(p_c.m_Owner, l_nested);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine l_c in s_Coroutines.ToArray())
			{
				if (l_c.m_Done) continue;
				if (l_c.m_Owner.m_Destroyed || !l_c.m_Owner.gameObject.activeInHierarchy) { l_c.m_Done = true; continue; }
				if (Time.frameCount < l_c.m_ResumeFrame || Time.s_Time + 1e-5 < l_c.m_ResumeTime) continue;
				if (l_c.m_WaitingOn != null && !l_c.m_WaitingOn.m_Done) continue;
				Step(l_c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---- Destroy ----

		internal static void QueueDestroy(Object p_obj)
		{
			if (!s_Destroys.Contains(p_obj)) s_Destroys.Add(p_obj);
		}

		static void ApplyDestroys()
		{
			while (s_Destroys.Count > 0)
			{
				Object[] l_batch = s_Destroys.ToArray();
				s_Destroys.Clear();
				foreach (Object l_o in l_batch)
				{
					if (l_o.m_Destroyed) continue;
					if (l_o is GameObject l_go) DestroyGameObject(l_go);
					else if (l_o is Component l_c) DestroyComponent(l_c);
					else l_o.m_Destroyed = true;
				}
			}
		}

		static void Collect(GameObject p_go, List<GameObject> p_into)
		{
			p_into.Add(p_go);
			foreach (Transform l_child in p_go.transform.m_Children) Collect(l_child.gameObject, p_into);
		}

		static void DestroyGameObject(GameObject p_go)
		{
			List<GameObject> l_all = new List<GameObject>();
			Collect(p_go, l_all);
			foreach (GameObject l_go in l_all)
				foreach (Component l_c in l_go.m_Components.ToArray())
					if (l_c is MonoBehaviour l_mb && l_mb.m_Running) Stop(l_mb, true);
			foreach (GameObject l_go in l_all)
				foreach (Component l_c in l_go.m_Components.ToArray())
					if (l_c is MonoBehaviour l_mb)
					{
						StopCoroutines(l_mb);
						CancelInvokes(l_mb);
						if (l_mb.m_Awoken) Send(l_mb, "OnDestroy");
					}
			Transform l_parent = p_go.transform.m_Parent;
			if (!ReferenceEquals(l_parent, null)) l_parent.m_Children.Remove(p_go.transform);
			foreach (GameObject l_go in l_all)
			{
				l_go.m_Destroyed = true;
				foreach (Component l_c in l_go.m_Components)
				{
					l_c.m_Destroyed = true;
					if (l_c is MonoBehaviour l_mb) s_Behaviours.Remove(l_mb);
				}
				s_Objects.Remove(l_go);
			}
		}

		static void DestroyComponent(Component p_c)
		{
			if (p_c is MonoBehaviour l_mb)
			{
				if (l_mb.m_Running) Stop(l_mb, true);
				StopCoroutines(l_mb);
				CancelInvokes(l_mb);
				if (l_mb.m_Awoken) Send(l_mb, "OnDestroy");
				s_Behaviours.Remove(l_mb);
			}
			p_c.m_Destroyed = true;
			p_c.gameObject.m_Components.Remove(p_c);
		}
	}

	/// Object.Instantiate: builds the whole copy first (objects, components, fields), then sets the
	/// parent, then sends Awake/OnEnable if the copy is active in hierarchy.
	internal static class Cloner
	{
		const int k_MaxDepth = 10;

		internal static Object Clone(Object p_original, Transform p_parent, bool p_setParent, bool p_worldPositionStays)
		{
			if (p_original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject l_rootSource;
			if (p_original is GameObject l_g) l_rootSource = l_g;
			else if (p_original is Component l_comp) l_rootSource = l_comp.gameObject;
			else if (p_original is ScriptableObject)
			{
				Object l_copy = (Object)Activator.CreateInstance(p_original.GetType(), true);
				CopyFields(p_original, l_copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
				l_copy.name = p_original.name + "(Clone)";
				return l_copy;
			}
			else throw new NotSupportedException("Instantiate of " + p_original.GetType().Name);

			var l_map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var l_pairs = new List<KeyValuePair<Component, Component>>();
			// Built outside the player loop's view of messages: no Awake until the copy is complete.
			GameObject l_root = Shell(l_rootSource, null, l_map, l_pairs);
			l_root.name = l_rootSource.name + "(Clone)";
			foreach (var l_pair in l_pairs) CopyFields(l_pair.Key, l_pair.Value, l_map, 0);

			if (p_setParent) l_root.transform.SetParentSilently(p_parent);
			PlayerLoop.RefreshHierarchy(l_root);
			return l_map[p_original];
		}

		static GameObject Shell(GameObject p_src, Transform p_parent, Dictionary<Object, Object> p_map, List<KeyValuePair<Component, Component>> p_pairs)
		{
			GameObject l_dst = new GameObject(p_src.name);
			l_dst.m_ActiveSelf = p_src.m_ActiveSelf;
			p_map[p_src] = l_dst;
			p_map[p_src.transform] = l_dst.transform;
			p_pairs.Add(new KeyValuePair<Component, Component>(p_src.transform, l_dst.transform));
			foreach (Component l_c in p_src.m_Components)
			{
				if (l_c is Transform || l_c.m_Destroyed) continue;
				Component l_copy = (Component)Activator.CreateInstance(l_c.GetType(), true);
				l_dst.Attach(l_copy);
				p_map[l_c] = l_copy;
				p_pairs.Add(new KeyValuePair<Component, Component>(l_c, l_copy));
			}
			if (p_parent != null) l_dst.transform.SetParentSilently(p_parent);
			foreach (Transform l_child in p_src.transform.m_Children)
				Shell(l_child.gameObject, l_dst.transform, p_map, p_pairs);
			return l_dst;
		}

		static bool IsEngineBase(Type p_t)
		{
			return p_t == typeof(Object) || p_t == typeof(Component) || p_t == typeof(MonoBehaviour);
		}

		static void CopyFields(object p_src, object p_dst, Dictionary<Object, Object> p_map, int p_depth)
		{
			for (Type l_t = p_src.GetType(); l_t != null && l_t != typeof(object); l_t = l_t.BaseType)
			{
				if (IsEngineBase(l_t)) continue;
				bool l_standIn = l_t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo l_f in l_t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((l_f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (l_t == typeof(Transform) && (l_f.Name == "m_Parent" || l_f.Name == "m_Children")) continue;
					if (!l_standIn)
					{
						if (l_f.IsInitOnly) continue;
						if (!l_f.IsPublic && l_f.GetCustomAttribute<SerializeField>() == null) continue;
					}
					if (TryCopy(l_f.GetValue(p_src), l_f.FieldType, p_map, p_depth, out object l_value))
						l_f.SetValue(p_dst, l_value);
				}
			}
		}

		/// The value that the copy gets, or false when the engine would not serialize it (the copy
		/// keeps what its constructor gave).
		static bool TryCopy(object p_value, Type p_declared, Dictionary<Object, Object> p_map, int p_depth, out object p_result)
		{
			p_result = null;
			if (p_value == null) return !typeof(Delegate).IsAssignableFrom(p_declared);
			Type l_t = p_value.GetType();
			if (p_value is Object l_o)
			{
				p_result = p_map.TryGetValue(l_o, out Object l_mapped) ? l_mapped : l_o;
				return true;
			}
			if (l_t.IsPrimitive || l_t.IsEnum || p_value is string || p_value is decimal) { p_result = p_value; return true; }
			if (p_value is Events.UnityEventBase l_event)
			{
				p_result = l_event.CloneRetargeted(d => Retarget(d, p_map));
				return true;
			}
			if (p_depth >= k_MaxDepth) return false;
			if (l_t.IsArray)
			{
				Array l_src = (Array)p_value;
				Type l_elem = l_t.GetElementType();
				Array l_arr = Array.CreateInstance(l_elem, l_src.Length);
				for (int i = 0; i < l_src.Length; i++)
					if (TryCopy(l_src.GetValue(i), l_elem, p_map, p_depth + 1, out object l_e)) l_arr.SetValue(l_e, i);
				p_result = l_arr;
				return true;
			}
			if (l_t.IsGenericType && l_t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type l_elem = l_t.GetGenericArguments()[0];
				IList l_list = (IList)Activator.CreateInstance(l_t);
				foreach (object l_item in (IList)p_value)
					l_list.Add(TryCopy(l_item, l_elem, p_map, p_depth + 1, out object l_e) ? l_e : null);
				p_result = l_list;
				return true;
			}
			if (l_t.IsValueType) { p_result = p_value; return true; }
			bool l_system = l_t.Namespace != null && l_t.Namespace.StartsWith("System");
			if (l_t.IsClass && (l_t.Attributes & TypeAttributes.Serializable) != 0 && !l_system && !typeof(Delegate).IsAssignableFrom(l_t))
			{
				object l_copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(l_t);
				ConstructorInfo l_ctor = l_t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (l_ctor != null) l_copy = l_ctor.Invoke(null);
				CopyFields(p_value, l_copy, p_map, p_depth + 1);
				p_result = l_copy;
				return true;
			}
			return false;
		}

		static Delegate Retarget(Delegate p_d, Dictionary<Object, Object> p_map)
		{
			if (p_d.Target is Object l_o && p_map.TryGetValue(l_o, out Object l_mapped))
				return Delegate.CreateDelegate(p_d.GetType(), l_mapped, p_d.Method);
			return p_d;
		}
	}
}
