/*
 * Stand-in for the Unity engine, not Unity's code: objects, components, the MonoBehaviour
 * lifecycle, coroutines and invokes, scenes and prefabs. The player (host/) registers the scene
 * builders and runs the frames through Engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && !this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destroys at once, so the object tests as null right after the call; Unity defers Destroy
		/// until after the current frame's update loop, and only DestroyImmediate acts at once.
		/// </summary>
		public static void Destroy(Object o) { if (o) o.DestroyNow(); }
		public static void DestroyImmediate(Object o) { Destroy(o); }
		internal virtual void DestroyNow() { mDestroyed = true; }

		/// <summary>Keeps the root of the object or component across single-mode loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.mScene = Engine.KeptScene;
		}

		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			return (T)Engine.Clone(original, parent);
		}
	}

	public class Component : Object
	{
		internal GameObject mGo;
		public GameObject gameObject { get { return mGo; } }
		public Transform transform { get { return mGo.transform; } }
		public override string name { get { return mGo.name; } set { mGo.name = value; } }
		public T GetComponent<T>() { return mGo.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return mGo.GetComponentInChildren<T>(); }
		/// <summary>
		/// Any component is removed here, Transform included; Unity refuses to destroy a Transform
		/// and logs an error instead.
		/// </summary>
		internal override void DestroyNow()
		{
			if (this is MonoBehaviour mb) Engine.Teardown(mb, mGo.activeInHierarchy);
			mDestroyed = true;
			mGo.mComps.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour mb && mb.mAwoken && !mDestroyed && gameObject.activeInHierarchy)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComps = new List<Component>();
		internal bool mActive = true;
		internal bool mPrefab;
		internal string mScene;
		readonly Transform mTransform;

		/// <summary>
		/// With no name given, the object is called GameObject; Unity's default is New Game Object.
		/// </summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGo = this;
			mComps.Add(mTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy
		{
			get { return mActive && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.mGo.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Engine.InitSerialized(c, 0);
			c.mGo = this;
			mComps.Add(c);
			if (c is MonoBehaviour mb && Engine.CanWake(this)) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComps)
				if (c is T t && !c.mDestroyed) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return mComps.Where(c => !c.mDestroyed).OfType<T>().ToArray(); }

		public SceneManagement.Scene scene { get { return new SceneManagement.Scene { name = mTransform.root.mGo.mScene }; } }

		public T GetComponentInChildren<T>()
		{
			// The object's own component is returned even when the object is inactive; Unity's
			// GetComponentInChildren returns components only from active objects.
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in mTransform.mChildren)
			{
				if (!child.mGo.activeSelf) continue;
				T found = child.mGo.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		/// <summary>Calls the method, public or not, on every component that has it.</summary>
		public void SendMessage(string methodName, object arg = null)
		{
			// A message with no receiver is silently dropped; Unity's default SendMessage logs an
			// error when no component has the method.
			foreach (Component c in mComps.ToArray())
			{
				if (c.mDestroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, arg == null ? 0 : 1);
				if (m != null) Engine.Guard(() => m.Invoke(c, arg == null ? null : new[] { arg }));
			}
		}

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			bool active = activeInHierarchy;
			foreach (Transform child in mTransform.mChildren.ToArray()) child.mGo.DestroyNow();
			foreach (Component c in mComps.ToArray())
			{
				if (c is MonoBehaviour mb) Engine.Teardown(mb, active);
				c.mDestroyed = true;
			}
			mDestroyed = true;
			if (mTransform.mParent != null) mTransform.mParent.mChildren.Remove(mTransform);
			Engine.Roots.Remove(this);
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		/// <summary>
		/// For a root, this is the index among the roots of all loaded scenes; Unity counts only
		/// the roots of that object's own scene.
		/// </summary>
		public int GetSiblingIndex() { return mParent == null ? Engine.Roots.IndexOf(mGo) : mParent.mChildren.IndexOf(this); }

		Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null) { localPosition = value; return; }
				Vector3 s = mParent.lossyScale, p = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
				localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = mGo.activeInHierarchy;
			if (mParent != null) mParent.mChildren.Remove(this);
			else Engine.Roots.Remove(mGo);
			mParent = newParent;
			if (newParent != null) newParent.mChildren.Add(this);
			else if (!mGo.mPrefab) Engine.Roots.Add(mGo);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (was != mGo.activeInHierarchy) Engine.ActiveChanged(mGo, !was);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;
		internal readonly List<Coroutine> mRoutines = new List<Coroutine>();
		internal readonly List<Invocation> mInvokes = new List<Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			// On a destroyed or inactive object the routine is quietly marked done; Unity logs an
			// error that the coroutine could not be started.
			if (mDestroyed || !gameObject.activeInHierarchy) { c.done = true; return c; }
			mRoutines.Add(c);
			c.Step();
			if (c.done) mRoutines.Remove(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.done = true;
			mRoutines.Remove(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in mRoutines) c.done = true;
			mRoutines.Clear();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (mDestroyed || !gameObject.activeInHierarchy) return;
			mInvokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { mInvokes.Clear(); }
		public void CancelInvoke(string methodName) { mInvokes.RemoveAll(i => i.method == methodName); }
	}

	internal class Invocation
	{
		public string method;
		public float due, rate;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		static readonly object NextFrame = new object();
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		object mWait;
		int mWaitFrame;
		float mWaitUntil;
		internal bool done;

		internal Coroutine(IEnumerator routine) { mStack.Push(routine); }

		bool Ready()
		{
			if (mWait == null) return true;
			if (mWait is WaitForSeconds) return Time.time >= mWaitUntil;
			if (mWait is Coroutine c) return c.done;
			if (mWait is AsyncOperation op) return op.isDone;
			return Engine.frameCount > mWaitFrame;
		}

		internal void Step()
		{
			while (!done && Ready())
			{
				mWait = null;
				IEnumerator top = mStack.Peek();
				bool more = false;
				Engine.Guard(() => more = top.MoveNext());
				if (done) return;
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { mStack.Push(nested); continue; }
				mWait = y ?? NextFrame;
				mWaitFrame = Engine.frameCount;
				if (y is WaitForSeconds w) mWaitUntil = Time.time + w.seconds;
				return;
			}
		}
	}

	/// <summary>The stand-in's frame loop, scenes and prefabs, driven by the player.</summary>
	public static class Engine
	{
		internal const string KeptScene = "DontDestroyOnLoad";
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static readonly List<string> LoadedScenes = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static int frameCount { get; private set; }
		internal static string activeScene = "";
		internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
		static readonly List<(string scene, bool unload, bool additive, AsyncOperation op)> sPending = new List<(string, bool, bool, AsyncOperation)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
		static string sLoading;
		static int sPrefabDepth;
		static bool sHoldWake;

		public static void RegisterScene(string name, Action build) { sBuilders[name] = build; }

		/// <summary>Builds an object outside every scene: no lifecycle until Instantiate copies it.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			sPrefabDepth++;
			try { return build(); }
			finally { sPrefabDepth--; }
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { Prefabs[path] = BuildPrefab(build); }

		/// <summary>Destroys every object and forgets the scenes, prefabs and saved preferences read.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Roots.ToArray()) go.DestroyNow();
			Roots.Clear();
			LoadedScenes.Clear();
			sPending.Clear();
			Errors.Clear();
			Prefabs.Clear();
			sBuilders.Clear();
			activeScene = "";
			Resources.ClearCache();
			PlayerPrefs.Reload();
			SceneManagement.SceneManager.ClearHandlers();
			Time.Restart();
		}

		internal static void Register(GameObject go)
		{
			if (sPrefabDepth > 0) { go.mPrefab = true; return; }
			go.mScene = sLoading ?? activeScene;
			Roots.Add(go);
		}

		internal static bool CanWake(GameObject go) { return !go.mPrefab && !sHoldWake && sLoading == null && go.activeInHierarchy; }

		internal static AsyncOperation Queue(string scene, bool unload, bool additive)
		{
			AsyncOperation op = new AsyncOperation(int.MaxValue);
			sPending.Add((scene, unload, additive, op));
			return op;
		}

		static void RunSceneOps()
		{
			var ops = sPending.ToArray();
			sPending.Clear();
			foreach (var op in ops)
			{
				if (op.unload) Unload(op.scene);
				else Load(op.scene, op.additive);
				op.op.mDoneFrame = frameCount;
			}
		}

		static void Unload(string scene)
		{
			foreach (GameObject go in Roots.Where(r => r.mScene == scene).ToArray()) go.DestroyNow();
			LoadedScenes.Remove(scene);
		}

		static void Load(string scene, bool additive)
		{
			Action build;
			if (!sBuilders.TryGetValue(scene, out build))
			{
				Debug.LogError("Scene '" + scene + "' is not registered");
				return;
			}
			string previous = activeScene;
			if (!additive)
			{
				foreach (GameObject go in Roots.Where(r => r.mScene != KeptScene).ToArray()) go.DestroyNow();
				LoadedScenes.Clear();
				activeScene = scene;
				Time.LevelLoaded();
			}
			LoadedScenes.Add(scene);
			sLoading = scene;
			try { Guard(build); }
			finally { sLoading = null; }
			foreach (GameObject go in Roots.Where(r => r.mScene == scene).ToArray()) WakeTree(go);
			if (!additive) SceneManagement.SceneManager.ChangedActive(previous, scene);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			mb.mAwoken = true;
			Call(mb, "Awake");
			if (!mb.mDestroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.mPrefab || sHoldWake) return;
			if (nowActive)
			{
				if (sLoading == null) WakeTree(go);
				return;
			}
			foreach (Component c in go.mComps.ToArray())
				if (c is MonoBehaviour mb) Teardown(mb, true, false);
			foreach (Transform child in go.transform.mChildren.ToArray())
				if (child.mGo.mActive) ActiveChanged(child.mGo, false);
		}

		/// <summary>Wakes the active part of the tree, or enables what was awake already.</summary>
		internal static void WakeTree(GameObject go)
		{
			foreach (Component c in go.mComps.ToArray())
			{
				if (c is AudioSource source && source.playOnAwake && source.enabled) source.Play();
				if (!(c is MonoBehaviour mb) || mb.mDestroyed || !go.activeInHierarchy) continue;
				if (!mb.mAwoken) Wake(mb);
				else if (mb.enabled) Call(mb, "OnEnable");
			}
			foreach (Transform child in go.transform.mChildren.ToArray())
				if (child.mGo.activeInHierarchy) WakeTree(child.mGo);
		}

		/// <summary>An object that leaves the hierarchy's active part, or is destroyed, stops its routines.</summary>
		internal static void Teardown(MonoBehaviour mb, bool wasActive, bool destroying = true)
		{
			if (wasActive && mb.mAwoken && mb.enabled) Call(mb, "OnDisable");
			if (destroying && mb.mAwoken) Call(mb, "OnDestroy");
			mb.StopAllCoroutines();
			mb.CancelInvoke();
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return sMethods[key] = found;
		}

		internal static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			object result = null;
			if (m != null) Guard(() => result = m.Invoke(mb, null));
			return result;
		}

		/// <summary>Runs game code as the engine would: an exception is logged and play goes on.</summary>
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e.ToString());
				Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
			}
		}

		static void Collect(GameObject go, List<MonoBehaviour> into)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.mComps)
				if (c is MonoBehaviour mb) into.Add(mb);
			foreach (Transform child in go.transform.mChildren) Collect(child.mGo, into);
		}

		static bool Live(MonoBehaviour mb) { return !mb.mDestroyed && mb.gameObject.activeInHierarchy; }

		/// <summary>One frame: scene loads, Start, Update, invokes, coroutines, LateUpdate.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.Tick();
			Input.NextFrame();
			RunSceneOps();
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject root in Roots.ToArray()) Collect(root, all);
			foreach (MonoBehaviour mb in all)
			{
				if (mb.mStarted || !mb.mAwoken || !mb.enabled || !Live(mb)) continue;
				mb.mStarted = true;
				if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
			}
			foreach (MonoBehaviour mb in all)
				if (mb.mStarted && mb.enabled && Live(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in all)
			{
				foreach (Invocation inv in mb.mInvokes.ToArray())
				{
					if (!Live(mb) || !mb.mInvokes.Contains(inv) || Time.time < inv.due) continue;
					if (inv.rate < 0) mb.mInvokes.Remove(inv);
					else inv.due += Math.Max(inv.rate, 0.0001f);
					MethodInfo m = FindMethod(mb.GetType(), inv.method, 0);
					if (m != null) Guard(() => m.Invoke(mb, null));
				}
				foreach (Coroutine c in mb.mRoutines.ToArray())
				{
					if (!Live(mb)) break;
					c.Step();
					if (c.done) mb.mRoutines.Remove(c);
				}
			}
			foreach (MonoBehaviour mb in all)
				if (mb.mStarted && mb.enabled && Live(mb)) Call(mb, "LateUpdate");
		}

		/// <summary>Runs frames for the given real time.</summary>
		public static void Run(float seconds)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			do
			{
				Frame();
				System.Threading.Thread.Sleep(10);
			} while (clock.Elapsed.TotalSeconds < seconds);
		}

		/// <summary>
		/// Unity's serializer leaves no public or [SerializeField] field of a [Serializable] class, an
		/// array, a List or a string null; AddComponent does the same.
		/// </summary>
		internal static void InitSerialized(object target, int depth)
		{
			if (depth > 6) return;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(target) != null) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string)) value = "";
					else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(ft);
						InitSerialized(value, depth + 1);
					}
					if (value != null) f.SetValue(target, value);
				}
			}
		}

		/// <summary>Deep copy of an object and its children; references inside the copy point at the copies.</summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (!source) throw new ArgumentException("Instantiate was given no object to copy");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool hold = sHoldWake;
			sHoldWake = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
			}
			finally { sHoldWake = hold; }
			if (CanWake(copy)) WakeTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.mActive = source.mActive;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.mComps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.mGo = go;
				go.mComps.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.mChildren) CopyTree(child.mGo, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).mEnabled = b.mEnabled;
			// Every instance field is copied, private and [NonSerialized] ones too; Unity's
			// Instantiate copies only serialized fields and leaves the rest at their initial
			// values.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is EventDelegate ed) return ed.Remap(map);
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
