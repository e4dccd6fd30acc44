// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour).
// Unity can't be had here: a plain stand-in, no renderer; Host plays the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o) => Host.destroyQueue.Add(o);

		public static void DestroyImmediate(Object o) => Host.DestroyNow(o);

		/// <summary>
		/// Casts to GameObject, so cloning a component throws here. Unity clones any Object.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Clone((GameObject)original);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Host.Awaken(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.Awaken(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy)
				Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			list.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				if (includeInactive || child.gameObject.activeSelf)
					child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Host.Call(c, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				// Leaves localPosition as it is. Unity's parent setter keeps the world position
				// instead.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				Host.Awaken(gameObject);
			}
		}

		/// <summary>
		/// Returns the local rotation here. In Unity, rotation is in world space.
		/// </summary>
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public int childCount => children.Count;
		public Matrix4x4 localToWorldMatrix => new Matrix4x4();

		public Transform GetChild(int index) => children[index];

		public Vector3 TransformPoint(Vector3 p)
		{
			// Applies scale and position but no rotation, unlike Unity.
			p = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
			return parent == null ? p : parent.TransformPoint(p);
		}
	}
}
