// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with messages, coroutines and Instantiate, run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		/// <summary>
		/// Components keep their own name, which stays null unless set; in Unity a component's name
		/// is its GameObject's name.
		/// </summary>
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = go.CopyTree(null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = go.transform.position;
			copy.transform.rotation = go.transform.rotation;
			copy.Wake();
			return original is GameObject ? copy : (Object)map[original];
		}

		// Serialized state is copied: public fields, and every field of an engine type.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public fields of game types are skipped, so private [SerializeField]
					// fields are not copied, unlike Unity.
					if (!f.IsPublic && t.Assembly != typeof(Object).Assembly) continue;
					object v = f.GetValue(from);
					if (v is Array && v.GetType().GetElementType().IsClass)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							object e = a.GetValue(i);
							if (e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
						}
						v = a;
					}
					else if (v is Material[]) v = Array.ConvertAll((Material[])v, m => new Material(m));
					else if (v is Material) v = new Material((Material)v);
					else if (v != null && map.ContainsKey(v)) v = map[v];
					f.SetValue(to, v);
				}
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			// Destruction happens at once, and a component passed here is ignored; Unity defers
			// destruction to the end of the frame and removes a component that is passed.
			if (go == null || go.destroyed) return;
			go.DestroyTree();
			go.transform.SetParentLocal(null);
		}

		/// <summary>
		/// Only the name is returned; Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		// Stand-in only: a prefab is outside the scene until Instantiate copies it.
		public bool isPrefab;
		internal bool activeSelfField = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal GameObject root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }
		internal bool inScene { get { return !destroyed && !root.isPrefab; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Wake();
		}

		// Brings every behaviour below into line with its object's state.
		internal void Wake()
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour) ((Behaviour)c).Sync();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null) b.Sync();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T) list.Add(c as T);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list) where T : class
		{
			if (!activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(list);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options, false); }
		public void BroadcastMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options, true); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options, true); }

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options, bool children)
		{
			List<GameObject> targets = new List<GameObject>();
			if (children) foreach (Transform t in GetComponentsInChildren<Transform>()) targets.Add(t.gameObject);
			else if (activeInHierarchy) targets.Add(this);
			bool received = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).Call(methodName, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches; Unity also accepts a slash-separated path such as
			// Parent/Child.
			foreach (GameObject go in Engine.objects.ToArray()) if (go.name == name && go.inScene && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.objects.FindAll(go => go.tag == tag && go.inScene && go.activeInHierarchy).ToArray();
		}

		internal GameObject CopyTree(Transform parent, Dictionary<object, object> map)
		{
			// The copy keeps the original's name; Unity's Instantiate adds "(Clone)" to it.
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			// The copied root is always active here, unlike Unity, whose clone keeps the
			// original's activeSelf.
			copy.activeSelfField = parent == null || activeSelfField;
			map[this] = copy;
			map[transform] = copy.transform;
			if (parent != null) copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (b.isOn) { b.isOn = false; b.Invoke("OnDisable"); }
				if (b.awoken) b.Invoke("OnDestroy");
				if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
			}
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return enabledField; }
			set { enabledField = value; Sync(); }
		}

		internal bool live { get { return Engine.loaded && gameObject.inScene && gameObject.activeInHierarchy; } }

		internal void Sync()
		{
			bool live = this.live;
			if (live && !awoken) { awoken = true; Invoke("Awake"); }
			bool on = live && awoken && enabledField;
			if (on != isOn) { isOn = on; Invoke(on ? "OnEnable" : "OnDisable"); }
			if (!live && this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines();
		}

		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		// Calls the named method, private ones included, with or without its one argument.
		internal bool Call(string name, object value, bool hasValue)
		{
			MethodInfo[] found = Methods(GetType(), name);
			if (found.Length == 0) return false;
			MethodInfo m = Array.Find(found, x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
			object result;
			try { result = m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator && this is MonoBehaviour) ((MonoBehaviour)this).StartCoroutine((IEnumerator)result);
			return true;
		}

		internal void Invoke(string name) { Call(name, null, false); }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Array.Find(Methods(GetType(), methodName), x => x.GetParameters().Length == 0);
			return Engine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.coroutines.ForEach(c => { if (c.owner == this && c.name == methodName) c.done = true; }); }
		public void StopAllCoroutines() { Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Vector3 localPositionField;
		Quaternion localRotationField = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPositionField; } set { localPositionField = value; } }
		public Quaternion localRotation { get { return localRotationField; } set { localRotationField = value; } }
		public Vector3 localEulerAngles { get { return localRotationField.eulerAngles; } set { localRotationField = Quaternion.Euler(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentField == null ? localPositionField : parentField.position + parentField.rotation * Vector3.Scale(parentField.lossyScale, localPositionField); }
			set
			{
				if (parentField == null) { localPositionField = value; return; }
				Vector3 s = parentField.lossyScale, p = Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
				localPositionField = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				if (Engine.loaded) gameObject.Wake();
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = value;
			if (value != null) value.children.Add(this);
		}

		public void Rotate(Vector3 eulers) { localRotationField = localRotationField * Quaternion.Euler(eulers); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
