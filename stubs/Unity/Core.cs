// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform), its frame loop, coroutines and scene loading, so the game runs under Mono without Unity.
// Only the members the game calls, plus the host's part (Engine). Lifecycle as Unity: Awake and OnEnable
// when a component comes alive, Start before its first Update, then FixedUpdate, Update, coroutines and
// LateUpdate each frame; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

		/// <summary>
		/// Only a GameObject can be copied here, because Engine.Clone casts to GameObject and any
		/// other Object fails with InvalidCastException. Unity also copies a component together
		/// with its GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		/// <summary>
		/// This stub marks the root of whatever hierarchy the target sits in as kept. Unity's
		/// DontDestroyOnLoad works only on root GameObjects or components on them.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object exists) { return !isNull(exists); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = isNull(a), bn = isNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && isNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool placeholder;
		internal bool asset;
		internal bool kept;
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.attach(this);
			components.Add(m_transform);
			Engine.AddRoot(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (m_transform.parentT == null || m_transform.parentT.gameObject.activeInHierarchy); }
		}
		internal bool live { get { return !destroyed && !asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			var before = Engine.LiveSnapshot(this);
			activeSelfFlag = value;
			Engine.ActivationChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.attach(this);
			components.Add(c);
			if (live) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (var c in components)
				if (!c.destroyed && t.IsAssignableFrom(c.GetType())) return c;
			// Unity returns null when no matching component exists. A placeholder here instead
			// adds, and returns, a new component of any non-abstract type marked IMadeOnDemand.
			if (placeholder && Engine.MadeOnDemand(t))
			{
				// A tween nobody started stands still, as one the scene carried stopped.
				var c = (Component)Activator.CreateInstance(t);
				if (c is Behaviour b && c is UITweener) b.enabledFlag = false;
				c.attach(this);
				components.Add(c);
				if (live) Engine.Awaken(c);
				return c;
			}
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		GameObject m_gameObject;
		internal void attach(GameObject go) { m_gameObject = go; }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return m_gameObject.GetComponent(t); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken, started, onEnableSent;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && gameObject.live) Engine.SendEnable(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Only the local positions along the parent chain are summed, ignoring parent rotation and
		/// scale, unlike Unity's world position.
		/// </summary>
		public Vector3 position { get { return parentT == null ? localPosition : parentT.position + localPosition; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>
		/// worldPositionStays is ignored and localPosition is kept as it is. Unity, when the flag
		/// is true, changes the local position so the world position stays the same.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			var before = Engine.LiveSnapshot(gameObject);
			if (parentT != null) parentT.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			parentT = p;
			if (p != null)
			{
				p.children.Add(this);
				if (p.gameObject.asset) Engine.MarkAsset(gameObject);
			}
			else Engine.AddRoot(gameObject);
			Engine.ActivationChanged(gameObject, before);
		}

		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (var part in n.Split('/'))
			{
				Transform next = cur.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (next == null)
				{
					// Unity's Find returns null for a missing child. Under a placeholder this stub
					// makes a placeholder child with that name part and keeps going down the path.
					if (!cur.gameObject.placeholder) return null;
					next = Engine.Placeholder(part, cur).transform;
				}
				cur = next;
			}
			return cur;
		}

		/// <summary>
		/// Past the last child, a placeholder grows placeholder children named Child0, Child1 and
		/// so on up to the index. Other objects throw ArgumentOutOfRangeException, where Unity
		/// throws its own out-of-bounds exception.
		/// </summary>
		public Transform GetChild(int index)
		{
			while (gameObject.placeholder && children.Count <= index) Engine.Placeholder("Child" + children.Count, this);
			return children[index];
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitingOn;
		internal int yieldFrame;
		internal float resumeTime;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Always the fixed 0.02-second step, whereas Unity's deltaTime follows each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameStep; } }
		public static int frameCount { get; internal set; }
	}

	/// <summary>The host's side of the engine: scenes, frames, placeholders and devices.</summary>
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static List<Behaviour> pendingAwake;
		static int pendingScene = -1;
		static bool inFrame;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static int CurrentScene { get; private set; } = -1;
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every exception a script threw (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			roots.Clear(); builders.Clear(); coroutines.Clear(); destroyQueue.Clear(); Errors.Clear();
			pendingAwake = null; pendingScene = -1; CurrentScene = -1; QuitRequested = false;
			Time.time = 0; Time.frameCount = 0;
			Input.reset(); Random.reset(); NGUITools.soundVolume = 1f;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			WebCamTexture.sourceImagePath = null;
			Soomla.SoomlaStore.answerPaidForTest(false);
		}

		public static void RegisterScene(int index, Action build) { builders[index] = build; }

		public static void LoadFirstScene() { loadScene(0); }

		internal static void RequestScene(int index) { pendingScene = index; }

		static void loadScene(int index)
		{
			foreach (var go in roots.ToList())
				if (!go.kept && !go.asset) DestroyNow(go);
			CurrentScene = index;
			pendingAwake = new List<Behaviour>();
			try { builders[index](); }
			finally
			{
				var list = pendingAwake;
				pendingAwake = null;
				foreach (var b in list) if (b.gameObject.live && !b.awoken) Awaken(b);
			}
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.time += FrameStep;
			inFrame = true;
			Input.beginFrame();
			var list = liveBehaviours();
			foreach (var b in list)
				if (!b.started && b.enabledFlag && b.awoken && b.gameObject.live) { b.started = true; call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here. Unity runs it as many times as whole
			// fixed timesteps fit into the elapsed time, possibly zero.
			foreach (var b in list) if (running(b)) call(b, "FixedUpdate");
			foreach (var b in list) if (running(b)) call(b, "Update");
			runCoroutines();
			foreach (var b in list) if (running(b)) call(b, "LateUpdate");
			foreach (var o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene >= 0) { int n = pendingScene; pendingScene = -1; loadScene(n); }
			inFrame = false;
		}

		public static void Run(float seconds)
		{
			float end = Time.time + seconds - FrameStep / 2;
			while (Time.time < end && !QuitRequested) Step();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in liveBehaviours()) call(b, "OnApplicationPause", paused);
		}

		public static GameObject Placeholder(string name, Transform parent = null)
		{
			var go = new GameObject(name);
			go.placeholder = true;
			if (parent != null) go.transform.SetParent(parent);
			return go;
		}

		/// <summary>A prefab: an object outside every scene that only serves as the original of copies.</summary>
		public static GameObject Prefab(string name, bool placeholder = false)
		{
			var go = new GameObject(name);
			go.placeholder = placeholder;
			MarkAsset(go);
			return go;
		}

		public static IEnumerable<GameObject> RootObjects() { return roots.Where(r => !r.destroyed).ToList(); }

		static bool running(Behaviour b) { return !b.destroyed && b.enabledFlag && b.started && b.gameObject.live; }

		static List<Behaviour> liveBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (var r in roots.ToList()) collect(r.transform, list);
			return list;
		}
		static void collect(Transform t, List<Behaviour> list)
		{
			if (t.destroyed || !t.gameObject.activeSelfFlag || t.gameObject.asset) return;
			foreach (var c in t.gameObject.components) if (c is Behaviour b && !b.destroyed) list.Add(b);
			foreach (var ch in t.children.ToList()) collect(ch, list);
		}

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		internal static void MarkAsset(GameObject go)
		{
			go.asset = true;
			if (go.transform.parentT == null) roots.Remove(go);
			foreach (var c in go.transform.children) MarkAsset(c.gameObject);
		}

		internal static bool MadeOnDemand(Type t) { return typeof(IMadeOnDemand).IsAssignableFrom(t) && !t.IsAbstract; }

		internal static GameObject Find(string name)
		{
			foreach (var r in roots.ToList())
			{
				var f = find(r.transform, name);
				if (f != null) return f;
			}
			return null;
		}
		static GameObject find(Transform t, string name)
		{
			if (t.destroyed || !t.gameObject.activeSelfFlag || t.gameObject.asset) return null;
			if (t.gameObject.name == name) return t.gameObject;
			foreach (var c in t.children) { var f = find(c, name); if (f != null) return f; }
			return null;
		}

		// ---- lifecycle ----
		internal static HashSet<Behaviour> LiveSnapshot(GameObject go)
		{
			var set = new HashSet<Behaviour>();
			if (go.live) collectAll(go.transform, set);
			return set;
		}
		static void collectAll(Transform t, HashSet<Behaviour> set)
		{
			if (!t.gameObject.activeSelfFlag) return;
			foreach (var c in t.gameObject.components) if (c is Behaviour b && !b.destroyed) set.Add(b);
			foreach (var ch in t.children) collectAll(ch, set);
		}

		internal static void ActivationChanged(GameObject go, HashSet<Behaviour> before)
		{
			var after = LiveSnapshot(go);
			foreach (var b in before)
				if (!after.Contains(b))
				{
					if (b.awoken && b.enabledFlag) SendEnable(b, false);
					if (b is MonoBehaviour m) StopCoroutines(m);
				}
			foreach (var b in after)
				if (!before.Contains(b))
				{
					if (!b.awoken) Awaken(b);
					else if (b.enabledFlag) SendEnable(b, true);
				}
		}

		internal static void Awaken(Component c)
		{
			var b = c as Behaviour;
			if (b == null) return;
			if (pendingAwake != null) { pendingAwake.Add(b); return; }
			if (b.awoken) return;
			b.awoken = true;
			call(b, "Awake");
			if (b.enabledFlag && !b.destroyed && b.gameObject.live) SendEnable(b, true);
		}

		internal static void SendEnable(Behaviour b, bool on) { call(b, on ? "OnEnable" : "OnDisable"); }

		static MethodInfo method(Type t, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!methodCache.TryGetValue(t, out map)) methodCache[t] = map = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!map.TryGetValue(name, out m))
			{
				for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name);
				map[name] = m;
			}
			return m;
		}

		static void call(Behaviour b, string name, params object[] args)
		{
			var m = method(b.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { report(ex.InnerException); }
		}

		public static void report(Exception ex)
		{
			Errors.Add(ex);
			Console.Error.WriteLine("[exception] " + ex);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void advance(Coroutine c)
		{
			try
			{
				while (c.stack.Count > 0)
				{
					var top = c.stack.Peek();
					if (!top.MoveNext()) { c.stack.Pop(); continue; }
					object cur = top.Current;
					if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
					if (cur is Coroutine other && other.done) continue;
					c.waitingOn = cur;
					// Host input between frames counts as the next frame's input, as Unity reads input inside a frame.
					c.yieldFrame = Time.frameCount + (inFrame ? 0 : 1);
					if (cur is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception ex) { report(ex); }
			c.done = true;
			coroutines.Remove(c);
			// Whoever waits on this coroutine goes on at once, as in Unity.
			foreach (var waiter in coroutines.Where(x => x.waitingOn == c).ToList()) advance(waiter);
		}

		static bool ready(Coroutine c)
		{
			object w = c.waitingOn;
			if (w is Coroutine other) return other.done;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime - FrameStep / 4;
			return Time.frameCount > c.yieldFrame;
		}

		static void runCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.live) { c.done = true; coroutines.Remove(c); continue; }
				if (ready(c)) advance(c);
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o)
		{
			if (ReferenceEquals(o, null)) return;
			if (o is MonoBehaviour m) StopCoroutines(m);
			if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		/// <summary>
		/// Destroying a Transform destroys its whole GameObject here, whereas Unity refuses to
		/// destroy a Transform component and logs an error.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
				foreach (var c in go.components.ToList())
				{
					if (c is Behaviour b && b.awoken && go.live && b.enabledFlag) SendEnable(b, false);
					if (c is MonoBehaviour m) StopCoroutines(m);
					if (c is Behaviour b2 && b2.awoken) call(b2, "OnDestroy");
					c.destroyed = true;
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = true;
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awoken && c.gameObject.live && b.enabledFlag) SendEnable(b, false);
				if (c is MonoBehaviour m) StopCoroutines(m);
				if (c is Behaviour b2 && b2.awoken) call(b2, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// ---- Instantiate ----
		/// <summary>The game copies whole objects (prefabs) only.</summary>
		internal static Object Clone(Object original) { return cloneTree((GameObject)original); }

		static GameObject cloneTree(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = copyObjects(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform)) copyFields(src, (Component)pair.Value, map);
			var set = new HashSet<Behaviour>();
			if (copy.live) { collectAll(copy.transform, set); foreach (var b in orderOf(copy.transform)) if (set.Contains(b)) Awaken(b); }
			return copy;
		}

		static IEnumerable<Behaviour> orderOf(Transform t)
		{
			foreach (var c in t.gameObject.components) if (c is Behaviour b) yield return b;
			foreach (var ch in t.children) foreach (var b in orderOf(ch)) yield return b;
		}

		static GameObject copyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.placeholder = src.placeholder;
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			if (parent != null) { RemoveRoot(go); go.transform.parentT = parent; parent.children.Add(go.transform); }
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType());
				nc.attach(go);
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var ch in src.transform.children) if (!ch.destroyed) copyObjects(ch.gameObject, go.transform, map);
			return go;
		}

		static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineField = t.Assembly == typeof(Engine).Assembly;
					// Non-public fields of the game's own scripts are never copied, even those
					// Unity would serialize and copy because they carry SerializeField.
					if (!engineField && !f.IsPublic) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !engineField) continue;
					if (typeof(Coroutine).IsAssignableFrom(f.FieldType) || typeof(IEnumerator).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					// An engine part's own runtime object (a skeleton, an animation state) is made anew with the copy.
					if (engineField && v != null && !(v is Object) && !(v is EventDelegate) && v.GetType().Assembly == typeof(Engine).Assembly) continue;
					f.SetValue(dst, remap(v, map));
				}
			}
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is EventDelegate ed) return ed.copyWith(x => remap(x, map));
			if (v is Array arr && !(v is string))
			{
				var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(remap(arr.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in list) copy.Add(remap(x, map));
				return copy;
			}
			return v;
		}
	}

	/// <summary>Marks the widgets, tweens and animators a placeholder makes when asked for them.</summary>
	public interface IMadeOnDemand { }

	/// <summary>
	/// The type argument is ignored and AddComponent never reads this attribute, whereas Unity adds
	/// the required component automatically.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
	}
}

namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
