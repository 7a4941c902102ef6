// Stands in for Unity's player loop (the host running the scripts): it keeps the scene objects,
// calls the MonoBehaviour life cycle by reflection, runs coroutines, Invoke timers, deferred
// Destroy and scene loads, and reads the typed commands that stand for the player's touches.
//
// The start calls PlayerLoop.Run(input) (commands on a reader, one a line) or PlayerLoop.Step(n)
// (n frames, for tests). Commands: `click NAME|PATH`, `dclick NAME|PATH` (a double tap), `type NAME|PATH TEXT`, `key KEYCODE`,
// `hold NAME|PATH SECONDS` (pressed that long, then let go), `wait SECONDS`, `screen`, `quit`; lines starting with '#' are skipped. NAME or PATH finds an
// active object by name, or by its path of names from a root ("a/b/c"; a tail of the path will do).
// NGUI joins its widgets through OnClick/OnType/Describe below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// click: default sends the "OnClick" message to the object.
		public static Action<GameObject> OnClick = go => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// dclick: default sends the "OnDoubleClick" message to the object.
		public static Action<GameObject> OnDoubleClick = go => go.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		// type: default sends the "OnType" message with the text.
		public static Action<GameObject, string> OnType = (go, text) => go.SendMessage("OnType", text, SendMessageOptions.DontRequireReceiver);
		// screen: text shown after each active object's path (label text, sprite, value...); null or "" for none.
		public static Func<GameObject, string> Describe;
		// Real milliseconds Run sleeps each frame, so that sockets and threads keep pace with the clock.
		public static int FrameSleepMs = 33;
		public static TextWriter Output = Console.Out;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();
		internal static bool quitRequested;
		static bool inFrame;

		class Timer
		{
			public MonoBehaviour owner; public string method; public float at; public Action action;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

		// Every live object, root by root, depth first.
		internal static List<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Collect(go.transform, list);
			return list;
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			if (t.gameObject.destroyed) return;
			list.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
		}

		// ---- life cycle ----

		// Brings every behaviour below go in line with its object's active state: Awake once the
		// object is active, OnEnable/OnDisable as active-and-enabled changes.
		internal static void Sync(GameObject go)
		{
			if (go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				bool run = go.activeInHierarchy && mb.enabledField && !mb.destroyed;
				if (run && !mb.running) { mb.running = true; Call(mb, "OnEnable"); }
				else if (!run && mb.running) { mb.running = false; Call(mb, "OnDisable"); }
				if (!go.activeInHierarchy) StopCoroutines(mb, co => true);
			}
			Transform t = go.transform;
			foreach (Transform child in t.children.ToArray()) Sync(child.gameObject);
		}

		// Destroy takes effect at the end of the (next) frame, as in Unity.
		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.destroyed = true;
				go.transform.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
				return;
			}
			if (obj is Transform tr) { DestroyNow(tr.gameObject); return; }
			if (obj is MonoBehaviour mb)
			{
				if (mb.running) { mb.running = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, co => true);
				timers.RemoveAll(t => t.owner == mb);
				behaviours.Remove(mb);
			}
			obj.destroyed = true;
			if (obj is Component comp && comp.gameObject != null) comp.gameObject.components.Remove(comp);
		}

		// The instance method of that name, private ones and base classes' too; the one taking
		// an argument when withArg, else the one taking none (or either when only one is there).
		internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
		{
			string key = type.FullName + ":" + name + (withArg ? "/1" : "/0");
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			MethodInfo other = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.ContainsGenericParameters) continue;
					int n = mi.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { m = mi; break; }
					if (n <= 1 && other == null) other = mi;
				}
			methods[key] = m = m ?? other;
			return m;
		}

		static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg != null);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e && (name == "Start" || name == "OnEnable" || name == "Awake")) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
			return true;
		}

		// SendMessage: every behaviour of an active object with a method of that name.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool found = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Call(mb, name, value)) found = true;
			return found;
		}

		// ---- serialized fields ----

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		// The fields Unity keeps in a prefab: public or [SerializeField], of a type it can keep.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (IsSerializable(f.FieldType)) list.Add(f);
				}
			fields[type] = list;
			return list;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsGenericType || t.IsAbstract) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0 || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		// Fills a new component's serialized fields as a prefab with blank art does: GameObject and
		// Component fields get a blank child object named after the field (to a depth of 3), asset
		// fields (TextAsset, Material...) a blank asset named after the field, arrays and lists are
		// empty, strings "", [Serializable] classes new.
		internal static void FillSerializedFields(object target, int depth)
		{
			GameObject host = (target as Component)?.gameObject;
			FillObject(target, host, depth);
		}

		static void FillObject(object target, GameObject host, int depth)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) is object v && !(v is Object uo && uo == null)) continue;
				Type t = f.FieldType;
				object value = null;
				if (t == typeof(string)) value = "";
				else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType) value = Activator.CreateInstance(t);
				else if (typeof(Object).IsAssignableFrom(t))
				{
					if (t == typeof(Object)) continue;
					if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) value = Resources.Blank(t, f.Name);
					else if (host == null || depth >= 3) continue;
					else if (t == typeof(GameObject)) value = NewChild(host, f.Name);
					else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						GameObject child = NewChild(host, f.Name);
						Component c = child.AddComponentRaw(t);
						FillObject(c, child, depth + 1);
						PrefabRegistry.Apply(c, true);
						value = c;
					}
				}
				else if (t.IsClass && depth < 3 && t.GetConstructor(Type.EmptyTypes) != null)
				{
					value = Activator.CreateInstance(t);
					FillObject(value, host, depth + 1);
				}
				if (value != null) f.SetValue(target, value);
			}
		}

		static GameObject NewChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParentRaw(parent.transform);
			return go;
		}

		// ---- coroutines and timers ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = RoutineName(routine) };
			co.stack.Add(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;	// compiler names it "<Method>d__N"
			int end = n.IndexOf('>');
			return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner && match(co)) { co.done = true; coroutines.Remove(co); }
		}

		// Runs a coroutine up to its next wait.
		static void Advance(Coroutine co)
		{
			co.waitingOn = null;
			co.frame = Time.frameCount;
			co.atEndOfFrame = false;
			co.waitUntil = 0f;
			while (!co.done)
			{
				IEnumerator top = co.stack[co.stack.Count - 1];
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); moved = false; co.stack.Clear(); }
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.RemoveAt(co.stack.Count - 1);
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
					continue;
				}
				object cur = top.Current;
				if (cur is WaitForSeconds ws) { co.waitUntil = Time.time + ws.seconds; co.waitingOn = ws; return; }
				if (cur is WaitForEndOfFrame) { co.atEndOfFrame = true; return; }
				if (cur is Coroutine || cur is AsyncOperation || cur is CustomYieldInstruction) { co.waitingOn = cur; return; }
				if (cur is IEnumerator nested) { co.stack.Add(nested); continue; }
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingOn;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= co.waitUntil;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			return true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			timers.Add(new Timer { owner = owner, method = method, at = Time.time + time });
		}
		internal static void After(float time, Action action) { timers.Add(new Timer { at = Time.time + time, action = action }); }
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
		}

		// ---- frames ----

		// Runs the given number of frames at once (no real time passes).
		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			inFrame = true;
			Time.BeginFrame();
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (mb.running && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in all) if (mb.running && mb.started && !mb.destroyed) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in all) if (mb.running && mb.started && !mb.destroyed) Call(mb, "Update");
			foreach (Timer t in timers.ToArray())
			{
				if (t.at > Time.time || !timers.Contains(t)) continue;
				timers.Remove(t);
				if (t.action != null) t.action();
				else if (!t.owner.destroyed) Call(t.owner, t.method);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !co.atEndOfFrame && co.frame != Time.frameCount && !co.owner.destroyed && Ready(co)) Advance(co);
			foreach (MonoBehaviour mb in all) if (mb.running && mb.started && !mb.destroyed) Call(mb, "LateUpdate");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.atEndOfFrame && !co.owner.destroyed) Advance(co);
			Input.EndFrame();
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			inFrame = false;
			SceneManager.LoadPending();
		}

		internal static void LoadSceneSoon() { if (!inFrame) SceneManager.LoadPending(); }

		// Drops every root not kept by DontDestroyOnLoad (a scene change).
		internal static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
		}

		// ---- typed commands ----

		// Runs frames and reads commands from input until `quit`, the end of input or Application.Quit.
		// Typed at a terminal, frames keep running between lines; read from a file or a pipe, the
		// game only moves on through the commands (`wait`), so a run is the same every time.
		public static void Run(TextReader input)
		{
			bool live = input == Console.In && !Console.IsInputRedirected;
			System.Collections.Concurrent.BlockingCollection<string> lines = new System.Collections.Concurrent.BlockingCollection<string>();
			if (live)
				new System.Threading.Thread(() => { string l; while ((l = input.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			RunFrames(1);
			while (!quitRequested)
			{
				string line;
				if (live) { if (!lines.TryTake(out line)) { if (lines.IsCompleted) break; RunFrames(1); continue; } }
				else if ((line = input.ReadLine()) == null) break;
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (!live) Output.WriteLine("> " + line);
				if (!Command(line)) break;
			}
		}

		// The application going to the background (true) or back (false): OnApplicationPause on
		// every behaviour, as the phone's home button makes Unity do.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Call(mb, "OnApplicationPause", paused);
		}

		static void RunFrames(int n)
		{
			for (int i = 0; i < n && !quitRequested; i++)
			{
				Frame();
				if (FrameSleepMs > 0) System.Threading.Thread.Sleep(FrameSleepMs);
			}
		}

		static bool Command(string line)
		{
			int sp = line.IndexOf(' ');
			string verb = sp < 0 ? line : line.Substring(0, sp);
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (verb)
			{
				case "quit":
					return false;
				case "wait":
					float s;
					if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) s = 1f;
					RunFrames(Mathf.Max(1, Mathf.CeilToInt(s * 30f - 1e-3f)));
					return true;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(rest, true, out key)) { Output.WriteLine("no key " + rest); return true; }
					Input.Press(key);
					RunFrames(1);
					return true;
				case "stick":
				{
					// stick X Y [SECONDS]: the joystick pushed toward (X, Y) for that long (1 s), then let go.
					string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					float x, y, t = 1f;
					System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
					if (a.Length < 2 || !float.TryParse(a[0], System.Globalization.NumberStyles.Float, ci, out x) || !float.TryParse(a[1], System.Globalization.NumberStyles.Float, ci, out y)) { Output.WriteLine("stick X Y [SECONDS]"); return true; }
					if (a.Length > 2) float.TryParse(a[2], System.Globalization.NumberStyles.Float, ci, out t);
					if (ETCJoystick.Instance == null) { Output.WriteLine("no joystick"); return true; }
					for (int i = 0; i < Mathf.Max(1, Mathf.CeilToInt(t * 30f - 1e-3f)) && !quitRequested; i++)
					{
						ETCJoystick.Instance.Move(new Vector2(x, y));
						RunFrames(1);
					}
					ETCJoystick.Instance.PointUp();
					RunFrames(1);
					return true;
				}
				case "hold":
				{
					int cut = rest.LastIndexOf(' ');
					float t = 0f;
					GameObject go = cut > 0 && float.TryParse(rest.Substring(cut + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out t) ? Lookup(rest.Substring(0, cut)) : null;
					if (go == null) { Output.WriteLine("hold NAME|PATH SECONDS: no active object " + rest); return true; }
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					RunFrames(Mathf.Max(1, Mathf.CeilToInt(t * 30f - 1e-3f)));
					go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					RunFrames(1);
					return true;
				}
				case "screen":
					Screen();
					return true;
				case "click":
				case "dclick":
				case "type":
				{
					string target = rest, text = "";
					if (verb == "type")
					{
						int cut = rest.IndexOf(' ');
						if (cut > 0) { target = rest.Substring(0, cut); text = rest.Substring(cut + 1); }
					}
					GameObject go = Lookup(target);
					if (go == null) { Output.WriteLine("no active object " + target); return true; }
					if (verb == "click") OnClick(go); else if (verb == "dclick") OnDoubleClick(go); else OnType(go, text);
					RunFrames(1);
					return true;
				}
				default:
					Output.WriteLine("commands: click NAME|PATH, dclick NAME|PATH, type NAME|PATH TEXT, key KEYCODE, stick X Y [SECONDS], hold NAME|PATH SECONDS, wait SECONDS, screen, quit");
					return true;
			}
		}

		// The path of names from the root, "a/b/c".
		public static string PathOf(GameObject go)
		{
			StringBuilder sb = new StringBuilder(go.name);
			for (Transform t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
			return sb.ToString();
		}

		// An active object by name, or by path (a tail of its path of names will do); "#N" after it
		// picks the N-th of the objects so named (rows cloned from one template).
		public static GameObject Lookup(string nameOrPath)
		{
			int cut = nameOrPath.LastIndexOf('#'), nth;
			if (cut <= 0 || !int.TryParse(nameOrPath.Substring(cut + 1), out nth)) { nth = 1; cut = nameOrPath.Length; }
			bool path = nameOrPath.Contains("/");
			string q = nameOrPath.Substring(0, cut).Trim('/');
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				string p = path ? PathOf(go) : null;
				if ((path ? p == q || p.EndsWith("/" + q) : go.name == q) && --nth == 0) return go;
			}
			return null;
		}

		static void Screen()
		{
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				string d = Describe == null ? null : Describe(go);
				Output.WriteLine(string.IsNullOrEmpty(d) ? PathOf(go) : PathOf(go) + "  " + d);
			}
		}
	}
}
