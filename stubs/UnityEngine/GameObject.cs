// Stand-in for UnityEngine.GameObject (Unity engine, not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		internal bool keepOnLoad;
		bool isActiveSelf = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			EngineHost.objects.Add(this);
		}

		public Transform transform
		{
			get { return transformComponent; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return isActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; (object)t != null; t = t.parentTransform)
					if (!t.owner.isActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (isActiveSelf == value || destroyed) return;
			isActiveSelf = value;
			EngineHost.SyncTree(this);
		}

		// Set without messages: used while a copy is put together.
		internal void SetActiveQuiet(bool value)
		{
			isActiveSelf = value;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
			{
				if (componentType == typeof(RectTransform) && !(transformComponent is RectTransform)) transformComponent.BecomeRect();
				return transformComponent;
			}
			Component c = AddComponentQuiet(componentType);
			EngineHost.Sync(c);
			return c;
		}

		internal Component AddComponentQuiet(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			EngineHost.components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformComponent; (object)t != null; t = t.parentTransform)
			{
				if (!t.owner.activeInHierarchy) continue;
				T found = t.owner.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transformComponent.children)
				child.owner.CollectInChildren(type, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			if (!EngineHost.SendMessageTo(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			bool received = false;
			foreach (GameObject go in EngineHost.Subtree(this))
				if (EngineHost.SendMessageTo(go, methodName, value)) received = true;
			if (!received) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			string first = fromRoot ? parts[1] : parts[0];
			string rest = string.Join("/", parts, fromRoot ? 2 : 1, parts.Length - (fromRoot ? 2 : 1));
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.name != first || !go.activeInHierarchy) continue;
				if (fromRoot && (object)go.transform.parent != null) continue;
				if (rest.Length == 0) return go;
				Transform t = go.transform.Find(rest);
				if ((object)t != null && t.owner.activeInHierarchy) return t.owner;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws for a tag missing
		/// from its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
