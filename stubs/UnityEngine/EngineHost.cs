// Stand-in for the Unity engine's player loop: the host side that the start program and the tests drive.

// EngineHost (what a player build does, here by hand):
//   RegisterScene(name, build)   a scene = a builder that makes its objects; index = registration order.
//   LoadScene(name | index)      loads a scene now (the first one); the game's own loads happen at a frame's end.
//   Frame(dt = 1/60)             one frame: Start, FixedUpdate, Update, due Invokes (once each), LateUpdate, then
//                                deferred Destroys and a requested scene load.
//   RunFrames(n[, dt]), RunFor(seconds[, dt])  many frames; they stop once the game asked to quit.
//   quitRequested                set by Application.Quit.
//   lastRequestedScene, lastSceneNotInBuild   the last scene the game asked for / one that no one registered.
//   SetKey, SetAxis, SetTouches  input for the coming frames (GetKeyDown/Up see the change for one frame).
//   SetDataPath(path)            Application.persistentDataPath (PlayerPrefs reload from there).
//   SetRandomSeed(seed)          seeds UnityEngine.Random.
//   Shutdown()                   OnApplicationQuit to every script, then PlayerPrefs.Save(), as a player quits.
//   Reset()                      forgets every object, scene, invoke, time and input (for tests).
// Build scene objects inactive, add components, set fields, then SetActive(true): Awake sees the fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class PendingDestroy
		{
			public Object target;
			public float time;
		}

		class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly List<Action> sceneBuilders = new List<Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static int pendingScene = -1;
		static AsyncOperation pendingOperation;

		public static bool quitRequested;
		public static string lastRequestedScene;
		public static string lastSceneNotInBuild;

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			destroys.Clear();
			invokes.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingScene = -1;
			pendingOperation = null;
			quitRequested = false;
			lastRequestedScene = null;
			lastSceneNotInBuild = null;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.Reset();
			InControl.InputManager.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		public static void LoadScene(string name)
		{
			int index = sceneNames.IndexOf(name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered.");
			LoadNow(index);
		}

		public static void LoadScene(int index)
		{
			if (index < 0 || index >= sceneNames.Count) throw new ArgumentException("Scene " + index + " is not registered.");
			LoadNow(index);
		}

		public static void Frame(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			InControl.InputManager.UpdateDevices();
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in scripts)
			{
				if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Send(b, "Start");
			}
			// FixedUpdate runs exactly once per frame whenever timeScale is above zero. Unity runs
			// it on its own fixed time step, so there it can run several times in one frame or be
			// skipped. Here it always comes as often as Update.
			if (Time.timeScale > 0f) RunMessage(scripts, "FixedUpdate");
			RunMessage(scripts, "Update");
			RunInvokes();
			RunMessage(scripts, "LateUpdate");
			RunDestroys();
			if (pendingScene >= 0 && (pendingOperation == null || pendingOperation.allowSceneActivation))
			{
				int index = pendingScene;
				pendingScene = -1;
				pendingOperation = null;
				LoadNow(index);
			}
		}

		public static void RunFrames(int n, float dt = 1f / 60f)
		{
			for (int i = 0; i < n && !quitRequested; i++) Frame(dt);
		}

		public static void RunFor(float seconds, float dt = 1f / 60f)
		{
			float end = Time.unscaledTime + seconds - dt * 0.5f;
			while (Time.unscaledTime < end && !quitRequested) Frame(dt);
		}

		public static void Shutdown()
		{
			// Objects stay alive afterwards, so no OnDisable or OnDestroy follows. A Unity player
			// sends those after OnApplicationQuit as it quits.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && c.owner.activeInHierarchy) Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.SetAxis(axisName, value);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.SetTouches(touches);
		}

		public static void SetDataPath(string path)
		{
			Application.dataPathSetting = path;
			PlayerPrefs.Unload();
		}

		public static void SetRandomSeed(int seed)
		{
			Random.InitState(seed);
		}

		static void RunMessage(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour b in scripts)
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Send(b, message);
		}

		// ---- life cycle

		internal static void Sync(Component c)
		{
			if (c.destroyed) return;
			if (c.owner.activeInHierarchy)
			{
				if (!c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
					if (c.destroyed || !c.owner.activeInHierarchy) return;
				}
				bool enabled = !(c is Behaviour) || ((Behaviour)c).enabled;
				if (enabled && !c.onEnabledSent)
				{
					c.onEnabledSent = true;
					Send(c, "OnEnable");
				}
				else if (!enabled && c.onEnabledSent)
				{
					c.onEnabledSent = false;
					Send(c, "OnDisable");
				}
			}
			else if (c.onEnabledSent)
			{
				c.onEnabledSent = false;
				Send(c, "OnDisable");
			}
		}

		internal static void SyncTree(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
				foreach (Component c in go.components.ToArray()) Sync(c);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(root, list);
			return list;
		}

		static void AddSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) AddSubtree(child.owner, list);
		}

		// ---- messages by reflection (any visibility, most-derived declaration wins)

		static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			var key = (type, name, withArgument);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != name || count > 1 || m.IsGenericMethodDefinition) continue;
					if (found == null || count == (withArgument ? 1 : 0)) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), message, false);
			if (m != null) Call(c, m, null);
		}

		static void Call(Component c, MethodInfo m, object argument)
		{
			object[] args = null;
			ParameterInfo[] parameters = m.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				if (argument == null && type.IsValueType) argument = Activator.CreateInstance(type);
				else if (argument is IConvertible && type.IsPrimitive && argument.GetType() != type)
					argument = Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
				args = new object[] { argument };
			}
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": " + e.Message);
			}
		}

		internal static bool SendMessageTo(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), methodName, value != null);
				if (m == null) continue;
				received = true;
				Call(c, m, value);
			}
			return received;
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeatRate)
		{
			if (FindMethod(target.GetType(), method, false) == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new PendingInvoke { target = target, method = method, time = Time.time + delay, repeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Exists(i => i.target == (object)target && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke next in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Contains(next)) continue;
				if (next.repeatRate > 0f) next.time += next.repeatRate;
				else invokes.Remove(next);
				if (!next.target.destroyed) Call(next.target, FindMethod(next.target.GetType(), next.method, false), null);
			}
		}

		// ---- Destroy

		internal static void QueueDestroy(Object target, float delay)
		{
			destroys.Add(new PendingDestroy { target = target, time = Time.time + delay });
		}

		static void RunDestroys()
		{
			while (true)
			{
				PendingDestroy due = destroys.Find(d => d.time <= Time.time);
				if (due == null) return;
				destroys.Remove(due);
				if (!due.target.destroyed) DestroyNow(due.target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			GameObject go = target as GameObject;
			Component component = target as Component;
			if (go != null)
			{
				List<GameObject> tree = Subtree(go);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) Disable(c);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
				if ((object)go.transform.parentTransform != null) RemoveRef(go.transform.parentTransform.children, go.transform);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					RemoveRef(objects, g);
					foreach (Component c in g.components) Forget(c);
				}
			}
			else if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (component != null)
			{
				Disable(component);
				if (component.awoken) Send(component, "OnDestroy");
				RemoveRef(component.owner.components, component);
				Forget(component);
			}
			else
			{
				target.destroyed = true;
			}
		}

		static void Disable(Component c)
		{
			if (!c.onEnabledSent) return;
			c.onEnabledSent = false;
			Send(c, "OnDisable");
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			RemoveRef(components, c);
			invokes.RemoveAll(i => i.target == (object)c);
		}

		// Internal lists compare by reference: Object.Equals treats destroyed objects as null.
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int index = list.FindIndex(x => ReferenceEquals(x, item));
			if (index >= 0) list.RemoveAt(index);
		}

		internal static void ReplaceRef<T>(List<T> list, T item, T replacement) where T : class
		{
			int index = list.FindIndex(x => ReferenceEquals(x, item));
			if (index >= 0) list[index] = replacement;
		}

		// ---- Instantiate

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = placed ? position : source.transform.position;
			copy.transform.localRotation = placed ? rotation : source.transform.rotation;
			SyncTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActiveQuiet(source.activeSelf);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (source.transform is RectTransform) copy.transform.BecomeRect();
			copy.transform.CopyLocal(source.transform);
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component d = copy.AddComponentQuiet(c.GetType());
				if (c is Behaviour) ((Behaviour)d).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = d;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.owner, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			// Every instance field of the script's own classes is copied, private and
			// non-serialized ones too. Unity's Instantiate copies only serialized fields and
			// leaves the rest at their defaults. The loop stops at MonoBehaviour, Behaviour,
			// Component and Transform, so their fields are not copied; that is why CopyTree copies
			// isEnabled itself.
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, Remap(f.GetValue(source), map));
		}

		// References into the copied hierarchy point at the copy; lists and arrays are new containers;
		// the game's [Serializable] plain classes are copied by value, as Unity serializes them.
		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				if (!array.GetType().GetElementType().IsValueType && array.Rank == 1)
					for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && value.GetType().Namespace == null)
			{
				// A plain object reached twice is copied once, and that one copy is shared in the
				// clone. Unity's default serialization would give each reference its own copy
				// instead.
				if (map.TryGetValue(value, out mapped)) return mapped;
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				map[value] = copy;
				for (Type t = value.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (System.Collections.IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		// ---- scenes

		internal static void RequestScene(string name, int index, AsyncOperation operation)
		{
			lastRequestedScene = name ?? index.ToString();
			if (name != null) index = sceneNames.IndexOf(name);
			if (index < 0 || index >= sceneNames.Count)
			{
				if (name != null)
					Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
				else
					Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.\nTo add a scene to the build settings use the menu File->Build Settings...");
				lastSceneNotInBuild = lastRequestedScene;
				return;
			}
			lastRequestedScene = sceneNames[index];
			pendingScene = index;
			pendingOperation = operation;
		}

		static void LoadNow(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			destroys.RemoveAll(d => d.target.destroyed);
			Application.loadedLevelName = sceneNames[index];
			Time.timeSinceLevelLoad = 0f;
			sceneBuilders[index]();
		}
	}
}
