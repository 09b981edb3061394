// Plain stand-in for the Unity engine (no physics simulation, no renderer): Object, GameObject, Component, MonoBehaviour, Transform, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	/// <summary>
	/// This stub holds only one required type, unlike Unity, whose attribute also takes two or
	/// three types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public class Object
	{
		internal static int idCounter;
		internal int id = ++idCounter;
		private string objName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject go = (object)c != null ? c.gameObject : (GameObject)original;
			GameObject clone = Engine.Clone(go);
			return (object)c != null ? clone.components[go.components.IndexOf(c)] : clone;
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Component c = obj as Component;
			GameObject go = (object)c != null ? c.gameObject : obj as GameObject;
			if ((object)go != null)
			{
				go.keep = true;
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed;
			bool bn = (object)b == null || b.destroyed;
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool prefab;
		internal bool keep;
		private Transform trans;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			Engine.Attach(this, trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }

		internal bool ActiveInHierarchy
		{
			get { return selfActive && ((object)trans.parentT == null || trans.parentT.gameObject.ActiveInHierarchy); }
		}

		public bool active
		{
			get { return selfActive; }
			set { Engine.SetActive(this, value, false); }
		}

		public void SetActiveRecursively(bool state)
		{
			Engine.SetActive(this, state, true);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			if (ActiveInHierarchy)
			{
				T own = GetComponent<T>();
				if (own != null)
				{
					return own;
				}
			}
			foreach (Transform child in trans.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options);
		}

		/// <summary>
		/// The whole name is compared here, unlike Unity, which reads a name with a slash as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (Engine.IsLive(go) && go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (Engine.IsLive(go) && go.tag == tag)
				{
					return go;
				}
			}
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			go.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessage(methodName, value, options);
		}

		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public Renderer renderer { get { return go.renderer; } }

		// The copy Instantiate puts on the clone: fields copied as they are.
		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.id = ++idCounter;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		internal override Component Copy()
		{
			MonoBehaviour mb = (MonoBehaviour)base.Copy();
			mb.awoken = false;
			mb.started = false;
			return mb;
		}
	}

	public sealed class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 local;
		internal Vector3 fwd = new Vector3(0f, 0f, 1f);

		public Vector3 position
		{
			// The world position is the parent's position plus the local offset, and parent
			// rotation and scale are ignored, unlike Unity, which applies both.
			get { return (object)parentT == null ? local : parentT.position + local; }
			set { local = (object)parentT == null ? value : value - parentT.position; }
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				if ((object)parentT != null)
				{
					parentT.children.Remove(this);
				}
				parentT = value;
				if ((object)value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Transform root
		{
			get { return (object)parentT == null ? this : parentT.root; }
		}

		/// <summary>
		/// forward starts at +z and changes only through LookAt, unlike Unity, where it follows the
		/// rotation. LookAt stores only the normalized direction and sets no rotation, and it
		/// leaves forward as it was for a target closer than 1E-05.
		/// </summary>
		public Vector3 forward
		{
			get { return fwd; }
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1E-05f)
			{
				fwd = dir.normalized;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object current;
		internal float wait;
		internal int stepFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
