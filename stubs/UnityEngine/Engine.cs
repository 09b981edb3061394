// Plain stand-in for the Unity engine (no physics simulation, no renderer): the host's part (scenes, prefabs, the frame loop, typed commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string PrefsPath = "game.prefs";
		public static List<string> Drawn = new List<string>();
		public static List<string> Played = new List<string>();
		public static TextWriter Out = Console.Out;
		public static bool Quitting;

		internal class Scene
		{
			public int index;
			public string name;
			public Action build;
		}

		internal struct DrawnButton
		{
			public string name;
			public Rect rect;
		}

		private struct FrameInput
		{
			public float x, y;
			public bool down, held, up;
			public KeyCode key;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Scene> scenes = new List<Scene>();
		internal static List<DrawnButton> buttons = new List<DrawnButton>();
		private static List<DrawnButton> lastButtons = new List<DrawnButton>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Object> pendingDestroy = new List<Object>();
		private static List<MonoBehaviour> pendingAwake;
		private static Scene pendingScene;
		private static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		private static Dictionary<long, SphereCollider[]> overlaps = new Dictionary<long, SphereCollider[]>();
		private static Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		private static FrameInput? next;
		private static int frame;

		public static void AddScene(int index, string name, Action build)
		{
			scenes.Add(new Scene { index = index, name = name, build = build });
		}

		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform.children)
			{
				Prefab(child.gameObject);
			}
			return go;
		}

		public static void Frame()
		{
			frame++;
			FrameInput f = next ?? new FrameInput { x = Input.guiX, y = Input.guiY };
			next = null;
			Input.Apply(f.x, f.y, f.down, f.held, f.up, f.key);

			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (!mb.started && Runs(mb, true))
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
			}

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && Runs(mb, true))
				{
					Call(mb, "Update", null, false);
				}
			}

			ResumeCoroutines();

			foreach (GameObject go in objects.ToArray())
			{
				if (IsLive(go))
				{
					foreach (Component c in go.components)
					{
						Animation a = c as Animation;
						if ((object)a != null && a.enabled)
						{
							a.Advance(Time.deltaTime);
						}
					}
				}
			}

			// Trigger messages go out once per frame, after Update, coroutines and animations,
			// unlike Unity, which sends them from its physics step before Update.
			Triggers();

			Drawn = new List<string>();
			buttons = new List<DrawnButton>();
			// OnGUI is called once per frame, in the order the behaviours were added, and
			// GUI.depth is never read. Unity instead calls OnGUI for each GUI event and orders
			// scripts by GUI.depth.
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && Runs(mb, true))
				{
					GUI.enabled = true;
					GUI.color = Color.white;
					Call(mb, "OnGUI", null, false);
				}
			}
			lastButtons = buttons;

			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					GameObject g = o as GameObject;
					if ((object)g != null)
					{
						DestroyObject(g);
					}
					else
					{
						DestroyComponent((Component)o);
					}
				}
			}

			if (pendingScene != null)
			{
				Load();
			}

			Time.time += Time.deltaTime;
		}

		public static void Execute(string command)
		{
			string line = command.Trim();
			if (line.Length == 0 || line[0] == '#')
			{
				return;
			}
			string[] p = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (!Command(p))
			{
				Out.WriteLine("unknown command: " + line);
			}
		}

		public static void Run(TextReader input)
		{
			string line;
			while (!Quitting && (line = input.ReadLine()) != null)
			{
				Execute(line);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				Kill(go);
			}
			objects.Clear();
			behaviours.Clear();
			scenes.Clear();
			buttons = new List<DrawnButton>();
			lastButtons = new List<DrawnButton>();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingAwake = null;
			pendingScene = null;
			pendingOps.Clear();
			overlaps.Clear();
			next = null;
			frame = 0;
			Input.Clear();
			Drawn = new List<string>();
			Played = new List<string>();
			Time.time = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.Forget();
			Resources.loaded.Clear();
			Quitting = false;
			Random.rng = new System.Random(1);
			GUI.enabled = true;
			GUI.color = Color.white;
			GUI.depth = 0;
		}

		// ---- commands ----

		private static bool Command(string[] p)
		{
			float a, b, c, d;
			DrawnButton btn;
			switch (p[0])
			{
				case "click":
					if (p.Length != 3 || !Num(p[1], out a) || !Num(p[2], out b))
					{
						return false;
					}
					Hold(a, b, 0f);
					return true;
				case "press":
					if (p.Length < 2)
					{
						return false;
					}
					if (FindButton(string.Join(" ", p, 1, p.Length - 1), out btn))
					{
						Hold(btn.rect.x + btn.rect.width * 0.5f, btn.rect.y + btn.rect.height * 0.5f, 0f);
					}
					return true;
				case "hold":
					if (p.Length == 4 && Num(p[1], out a) && Num(p[2], out b) && Num(p[3], out c))
					{
						Hold(a, b, c);
					}
					else if (p.Length >= 3 && Num(p[p.Length - 1], out c))
					{
						if (FindButton(string.Join(" ", p, 1, p.Length - 2), out btn))
						{
							Hold(btn.rect.x + btn.rect.width * 0.5f, btn.rect.y + btn.rect.height * 0.5f, c);
						}
					}
					else
					{
						return false;
					}
					return true;
				case "drag":
					if (p.Length != 5 || !Num(p[1], out a) || !Num(p[2], out b) || !Num(p[3], out c) || !Num(p[4], out d))
					{
						return false;
					}
					List<FrameInput> drag = new List<FrameInput>();
					drag.Add(new FrameInput { x = a, y = b, down = true, held = true });
					for (int k = 1; k <= 10; k++)
					{
						drag.Add(new FrameInput { x = a + (c - a) * k / 10f, y = b + (d - b) * k / 10f, held = true });
					}
					drag.Add(new FrameInput { x = c, y = d, up = true });
					Frames(drag);
					return true;
				case "key":
					KeyCode key;
					if (p.Length != 2 || !Enum.TryParse(p[1], true, out key) || key == KeyCode.None || !Enum.IsDefined(typeof(KeyCode), key))
					{
						return false;
					}
					Frames(new List<FrameInput> { new FrameInput { x = Input.guiX, y = Input.guiY, key = key } });
					return true;
				case "wait":
					if (p.Length != 2 || !Num(p[1], out a))
					{
						return false;
					}
					List<FrameInput> idle = new List<FrameInput>();
					for (int k = (int)Math.Round(a * 30f); k > 0; k--)
					{
						idle.Add(new FrameInput { x = Input.guiX, y = Input.guiY });
					}
					Frames(idle);
					return true;
				case "load":
					if (p.Length < 2)
					{
						return false;
					}
					int index;
					string scene = string.Join(" ", p, 1, p.Length - 1);
					if (int.TryParse(scene, out index))
					{
						Application.LoadLevel(index);
					}
					else
					{
						Application.LoadLevel(scene);
					}
					Frames(new List<FrameInput> { new FrameInput { x = Input.guiX, y = Input.guiY } });
					return true;
				case "put":
					if (p.Length < 5 || !Num(p[p.Length - 3], out a) || !Num(p[p.Length - 2], out b) || !Num(p[p.Length - 1], out c))
					{
						return false;
					}
					string objName = string.Join(" ", p, 1, p.Length - 4);
					GameObject target = GameObject.Find(objName);
					if ((object)target == null)
					{
						Out.WriteLine("no object " + objName);
						return true;
					}
					target.transform.position = new Vector3(a, b, c);
					Frames(new List<FrameInput> { new FrameInput { x = Input.guiX, y = Input.guiY } });
					return true;
				case "pause":
				case "resume":
					if (p.Length != 1)
					{
						return false;
					}
					foreach (MonoBehaviour mb in behaviours.ToArray())
					{
						if (Runs(mb, false))
						{
							Call(mb, "OnApplicationPause", p[0] == "pause", true);
						}
					}
					if (p[0] == "pause")
					{
						PlayerPrefs.Save();
					}
					Frames(new List<FrameInput> { new FrameInput { x = Input.guiX, y = Input.guiY } });
					return true;
				case "screen":
					if (p.Length != 1)
					{
						return false;
					}
					foreach (string s in Drawn)
					{
						Out.WriteLine(s);
					}
					foreach (string s in Played)
					{
						Out.WriteLine(s);
					}
					Played.Clear();
					return true;
				case "quit":
					if (p.Length != 1)
					{
						return false;
					}
					Application.Quit();
					return true;
				default:
					return false;
			}
		}

		private static bool Num(string s, out float f)
		{
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
		}

		private static bool FindButton(string name, out DrawnButton btn)
		{
			int i = lastButtons.FindLastIndex(x => x.name == name);
			btn = i >= 0 ? lastButtons[i] : new DrawnButton();
			if (i < 0)
			{
				Out.WriteLine("no button " + name);
			}
			return i >= 0;
		}

		// Press at (x, y), keep held for that many seconds of frames (the press frame counts), release on the next frame.
		private static void Hold(float x, float y, float seconds)
		{
			List<FrameInput> list = new List<FrameInput>();
			list.Add(new FrameInput { x = x, y = y, down = true, held = true });
			for (int k = (int)Math.Round(seconds * 30f); k > 1; k--)
			{
				list.Add(new FrameInput { x = x, y = y, held = true });
			}
			list.Add(new FrameInput { x = x, y = y, up = true });
			Frames(list);
		}

		private static void Frames(List<FrameInput> list)
		{
			foreach (FrameInput f in list)
			{
				if (Quitting)
				{
					return;
				}
				next = f;
				Frame();
			}
		}

		// ---- objects ----

		internal static bool IsLive(GameObject go)
		{
			return !go.destroyed && !go.prefab && go.ActiveInHierarchy;
		}

		internal static bool Runs(MonoBehaviour mb, bool needActive)
		{
			return mb.awoken && !mb.destroyed && !mb.go.prefab && (!needActive || (mb.enabled && mb.go.ActiveInHierarchy));
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				behaviours.Add(mb);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (rc.m_Type0 != null && (object)go.GetComponent(rc.m_Type0) == null)
				{
					AddComponent(go, rc.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsInitOnly || f.GetValue(c) != null)
				{
					continue;
				}
				if (f.FieldType == typeof(GUIStyle))
				{
					f.SetValue(c, new GUIStyle());
				}
				else if (f.FieldType.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
				else if (f.FieldType == typeof(string))
				{
					f.SetValue(c, "");
				}
			}
			Attach(go, c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				Wake(mb);
			}
			return c;
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (pendingAwake != null)
			{
				pendingAwake.Add(mb);
			}
			else if (!mb.go.prefab)
			{
				// Awake runs at once, even on an inactive object, unlike Unity, which holds Awake
				// back until the GameObject is first active.
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject root = CloneTree(original, null, map, made);
			root.name = original.name + "(Clone)";
			root.transform.local = original.transform.position;
			foreach (MonoBehaviour mb in made)
			{
				Remap(mb, map);
			}
			foreach (MonoBehaviour mb in made)
			{
				Wake(mb);
			}
			return root;
		}

		private static GameObject CloneTree(GameObject o, Transform parent, Dictionary<object, Object> map, List<MonoBehaviour> made)
		{
			GameObject g = new GameObject(o.name);
			g.tag = o.tag;
			g.layer = o.layer;
			g.selfActive = o.selfActive;
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.local = o.transform.local;
			g.transform.fwd = o.transform.fwd;
			if ((object)parent != null)
			{
				g.transform.parentT = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in o.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component n = c.Copy();
				Attach(g, n);
				map[c] = n;
				if (n is MonoBehaviour)
				{
					made.Add((MonoBehaviour)n);
				}
			}
			foreach (Transform child in o.transform.children.ToArray())
			{
				CloneTree(child.gameObject, g.transform, map, made);
			}
			return g;
		}

		// Fields pointing to the original's own objects, components or transforms now point to the clone's.
		private static void Remap(MonoBehaviour mb, Dictionary<object, Object> map)
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(mb);
					Object mapped;
					Array arr = v as Array;
					if (v is Object && map.TryGetValue(v, out mapped))
					{
						f.SetValue(mb, mapped);
					}
					else if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array copy = null;
						for (int i = 0; i < arr.Length; i++)
						{
							object e = arr.GetValue(i);
							if (e != null && map.TryGetValue(e, out mapped))
							{
								copy = copy ?? (Array)arr.Clone();
								copy.SetValue(mapped, i);
							}
						}
						if (copy != null)
						{
							f.SetValue(mb, copy);
						}
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			Component c = obj as Component;
			GameObject owner = (object)c != null ? c.go : obj as GameObject;
			if ((object)owner == null || owner.prefab || pendingDestroy.Contains(obj))
			{
				return;
			}
			pendingDestroy.Add(obj);
		}

		private static List<MonoBehaviour> Running(GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && Runs(mb, true))
				{
					list.Add(mb);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Running(child.gameObject, list);
			}
			return list;
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			// Only OnDisable is sent, when a change turns behaviours off. Turning an object on
			// sends no OnEnable, unlike Unity, which sends OnEnable to each behaviour that becomes
			// active.
			List<MonoBehaviour> before = Running(go, new List<MonoBehaviour>());
			SetSelf(go, value, recursive);
			foreach (MonoBehaviour mb in before)
			{
				if (!Runs(mb, true))
				{
					Call(mb, "OnDisable", null, false);
				}
			}
		}

		private static void SetSelf(GameObject go, bool value, bool recursive)
		{
			go.selfActive = value;
			if (recursive)
			{
				foreach (Transform child in go.transform.children)
				{
					SetSelf(child.gameObject, value, true);
				}
			}
		}

		private static void DestroyObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			// A destroyed object's running behaviours get OnDisable but never OnDestroy, unlike
			// Unity, which also sends OnDestroy.
			foreach (MonoBehaviour mb in Running(go, new List<MonoBehaviour>()))
			{
				Call(mb, "OnDisable", null, false);
			}
			if ((object)go.transform.parentT != null)
			{
				go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			Kill(go);
		}

		private static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour)
				{
					behaviours.Remove((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Kill(child.gameObject);
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed || c is Transform)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && Runs(mb, true))
			{
				Call(mb, "OnDisable", null, false);
			}
			c.go.components.Remove(c);
			c.destroyed = true;
			if ((object)mb != null)
			{
				behaviours.Remove(mb);
			}
		}

		// ---- scenes ----

		internal static void RequestLoad(Scene scene, string name, AsyncOperation op)
		{
			if (scene == null)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			pendingScene = scene;
			if (op != null)
			{
				pendingOps.Add(op);
			}
		}

		private static void Load()
		{
			Scene scene = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.prefab && !go.keep && (object)go.transform.parentT == null)
				{
					DestroyObject(go);
				}
			}
			pendingAwake = new List<MonoBehaviour>();
			scene.build();
			List<MonoBehaviour> built = pendingAwake;
			pendingAwake = null;
			foreach (MonoBehaviour mb in built)
			{
				if (!mb.destroyed && !mb.go.prefab)
				{
					mb.awoken = true;
					Call(mb, "Awake", null, false);
				}
			}
			foreach (AsyncOperation op in pendingOps)
			{
				op.isDone = true;
			}
			pendingOps.Clear();
		}

		// ---- messages ----

		private static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			Tuple<Type, string, bool> key = Tuple.Create(type, name, withArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.Name == name && !m.IsGenericMethodDefinition ? m.GetParameters().Length : -1;
					if (n == (withArg ? 1 : 0) && found == null)
					{
						found = m;
					}
					else if ((n == 0 || n == 1) && other == null)
					{
						other = m;
					}
				}
			}
			found = found ?? other;
			methods[key] = found;
			return found;
		}

		// Calls the method on the behaviour when it has one; a script's exception is logged as Unity does. A returned IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null)
			{
				return false;
			}
			object result = null;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e);
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(mb, routine);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool withArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.destroyed && Call(mb, name, arg, withArg))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (routine == null)
			{
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			co.stepFrame = frame;
			bool more = false;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			if (!more)
			{
				co.done = true;
				foreach (Coroutine waiter in coroutines.ToArray())
				{
					if (!waiter.done && ReferenceEquals(waiter.current, co) && !waiter.owner.destroyed)
					{
						Step(waiter);
					}
				}
				return;
			}
			co.current = co.routine.Current;
			WaitForSeconds w = co.current as WaitForSeconds;
			if (w != null)
			{
				co.wait = w.seconds;
			}
		}

		private static void ResumeCoroutines()
		{
			for (int i = 0; i < coroutines.Count; i++)
			{
				Coroutine co = coroutines[i];
				if (co.done || co.stepFrame == frame)
				{
					continue;
				}
				// Only destroying the owner stops a coroutine, so one whose GameObject was
				// deactivated keeps running. Unity stops all of a behaviour's coroutines when its
				// GameObject becomes inactive.
				if (co.owner.destroyed)
				{
					co.done = true;
					continue;
				}
				bool ready = true;
				if (co.current is WaitForSeconds)
				{
					co.wait -= Time.deltaTime;
					ready = co.wait <= 0.0001f;
				}
				else if (co.current is Coroutine)
				{
					ready = ((Coroutine)co.current).done;
				}
				else if (co.current is AsyncOperation)
				{
					ready = ((AsyncOperation)co.current).isDone;
				}
				if (ready)
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- triggers ----

		private static void Triggers()
		{
			// Only enabled sphere colliders are tested, and neither needs a Rigidbody, unlike
			// Unity, which sends trigger messages only when at least one of the pair has a
			// Rigidbody.
			List<SphereCollider> cols = new List<SphereCollider>();
			foreach (GameObject go in objects)
			{
				if (IsLive(go))
				{
					foreach (Component c in go.components)
					{
						SphereCollider sc = c as SphereCollider;
						if ((object)sc != null && sc.enabled)
						{
							cols.Add(sc);
						}
					}
				}
			}
			Dictionary<long, SphereCollider[]> now = new Dictionary<long, SphereCollider[]>();
			List<SphereCollider[]> enter = new List<SphereCollider[]>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					SphereCollider a = cols[i];
					SphereCollider b = cols[j];
					if (ReferenceEquals(a.go, b.go) || !(a.isTrigger || b.isTrigger))
					{
						continue;
					}
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
					{
						long key = ((long)Math.Min(a.id, b.id) << 32) | (long)Math.Max(a.id, b.id);
						now[key] = new SphereCollider[] { a, b };
						if (!overlaps.ContainsKey(key))
						{
							enter.Add(now[key]);
						}
					}
				}
			}
			List<SphereCollider[]> exit = new List<SphereCollider[]>();
			foreach (KeyValuePair<long, SphereCollider[]> e in overlaps)
			{
				SphereCollider a = e.Value[0];
				SphereCollider b = e.Value[1];
				if (!now.ContainsKey(e.Key) && !a.destroyed && !b.destroyed && a.enabled && b.enabled && IsLive(a.go) && IsLive(b.go))
				{
					exit.Add(e.Value);
				}
			}
			overlaps = now;
			foreach (SphereCollider[] pair in exit)
			{
				SendTrigger(pair, "OnTriggerExit");
			}
			foreach (SphereCollider[] pair in enter)
			{
				SendTrigger(pair, "OnTriggerEnter");
			}
		}

		private static void SendTrigger(SphereCollider[] pair, string message)
		{
			for (int side = 0; side < 2; side++)
			{
				foreach (Component c in pair[side].go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && Runs(mb, false))
					{
						Call(mb, message, pair[1 - side], true);
					}
				}
			}
		}
	}
}
