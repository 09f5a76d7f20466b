// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, MonoBehaviour,
// GameObject, Transform): only the members these scripts call. Unity is the host and is not
// rebuilt; Engine runs the lifecycle and the messages the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Only a PrefabAsset can be cloned in this stub, and any other Object throws an
		/// InvalidCastException, unlike Unity, which clones any Object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return ((PrefabAsset)original).Build();
		}

		/// <summary>
		/// Here destruction happens at once and calls only OnDisable, unlike Unity, which defers it
		/// to the end of the frame and also calls OnDestroy. Passing a Component throws here, where
		/// Unity removes that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			foreach(Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach(Component component in go.components)
			{
				if(component is MonoBehaviour && !component.destroyed)
				{
					Engine.Call(component, "OnDisable");
				}
				component.destroyed = true;
			}
			go.destroyed = true;
			go.transform.parent = null;
			Engine.objects.Remove(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.objects.SelectMany(go => new Object[] { go }.Concat(go.components)).Where(type.IsInstanceOfType).ToArray();
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		/// <summary>
		/// Returns void, unlike Unity, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine running = new Engine.Routine { owner = this, routine = routine };
			Engine.routines.Add(running);
			Engine.Step(running);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		// Awake, then OnEnable, as Unity does when a component is added.
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour)
			{
				Engine.Call(component, "Awake");
				Engine.Call(component, "OnEnable");
			}
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Receive(methodName, value), methodName, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Broadcast(methodName, value), methodName, options);
		}

		int Receive(string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			return components.OfType<MonoBehaviour>().ToArray().Count(c => Engine.Call(c, methodName, args));
		}

		int Broadcast(string methodName, object value)
		{
			return Receive(methodName, value) + transform.children.ToArray().Sum(child => child.gameObject.Broadcast(methodName, value));
		}

		void Require(int receivers, string methodName, SendMessageOptions options)
		{
			if(receivers == 0 && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;

		/// <summary>
		/// Changing the parent leaves localPosition as it was, unlike Unity, which alters it to
		/// keep the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}
}
