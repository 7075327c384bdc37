// Stand-in for Unity 4's UnityEngine (an engine, not rebuilt): objects, game objects, components and
// transforms, with Unity's null semantics for destroyed objects and Instantiate's hierarchy copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go) continue;
				if (go is T) found.Add(go as T);
				foreach (Component c in go.components)
					if (c is T && c) found.Add(c as T);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Copies a game object with its children and components; references into the copied
		/// hierarchy point at the copies, lists and arrays are copied as Unity's serializer does.</summary>
		public static Object Instantiate(Object original)
		{
			// Only a game object can be copied here: a component, like null, gives the
			// ArgumentException, while Unity copies the component's whole game object and returns
			// the copied component.
			GameObject source = original as GameObject;
			if (!source) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Every instance field declared from the behaviour's class up to Behaviour is
				// copied, private ones too, and any other reference that is not an Object, array
				// or generic list is shared with the original. Unity's serializer copies only the
				// fields it serializes, leaves the rest at their initial values and gives a
				// serializable class a copy of its own.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), copies));
			}
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.SetLocal(parent, source.transform.localPosition, source.transform.localRotation, source.transform.localScale);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) copies[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return copies.ContainsKey(o) ? copies[o] : o;
			Array array = value as Array;
			if (array != null)
			{
				Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) a.SetValue(Remap(array.GetValue(i), copies), i);
				return a;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) l.Add(Remap(item, copies));
				return l;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		/// <summary>
		/// Any string is taken, while Unity throws when a tag not defined in the project is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.inScene && go.name == name) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Awake comes at the start of the next frame, once the values set after this call are in place.</summary>
		public Component AddComponent(Type type)
		{
			// Unity runs Awake inside AddComponent, before it returns, on an active game object.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			Engine.pending.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (!found) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the named message on each of this object's behaviours that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			// With no behaviour that has the method, nothing happens, while Unity by default logs
			// an error that the message has no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c) Engine.Send((MonoBehaviour)c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Collider collider { get { return owner.collider; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, which Unity sends when a
		/// behaviour is enabled or disabled.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, null));
				c.methodName = methodName;
				return c;
			}
			throw new ArgumentException("Coroutine '" + methodName + "' couldn't be started!");
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
	}

	public enum Space { World, Self }

	/// <summary>World values are worked out through the parent chain from the local ones.</summary>
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPos, localRot, localScl);
				return parentTransform == null ? m : parentTransform.localToWorldMatrix * m;
			}
		}

		/// <summary>Keeps the world position and rotation, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				// Local scale is kept as it is, so the world scale changes with the new parent;
				// Unity's parent setter also changes local scale to keep the world scale.
				SetLocal(value, p, r, localScl);
				position = p;
				rotation = r;
			}
		}

		internal void SetLocal(Transform newParent, Vector3 pos, Quaternion rot, Vector3 scale)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			localPos = pos;
			localRot = rot;
			localScl = scale;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point) { return localToWorldMatrix.MultiplyPoint3x4(point); }
		public Vector3 InverseTransformPoint(Vector3 point) { return localToWorldMatrix.inverse.MultiplyPoint3x4(point); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion r = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self) localRotation = localRot * r;
			else rotation = r * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 forward = worldPosition - position;
			if (forward.magnitude > 1e-5f) rotation = Quaternion.LookRotation(forward, worldUp);
		}
	}
}
