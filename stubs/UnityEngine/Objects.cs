// Stand-in for the Unity engine (not the engine itself): the scene's objects and their components,
// with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a prefab into the scene: its name, tag and components
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject clone = new GameObject(prefab.name + "(Clone)");
			clone.tag = prefab.tag;
			clone.transform.position = position;
			// Only the object's own components are copied, and shallowly: children are not cloned
			// and reference fields stay shared with the prefab. Unity's Instantiate clones the
			// whole hierarchy.
			foreach (Component component in prefab.components)
			{
				if (component is Transform)
					continue;
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Activate(clone);
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is accepted, and it leaves the scene at once; Unity's Destroy also
			// takes a component and waits for the end of the frame.
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Engine.scene.Remove(gameObject);
			Engine.StopInactive();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		// Inactive when it or a parent is
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!activeInHierarchy)
			{
				Engine.StopInactive();
			}
			else if (!was)
			{
				Engine.Activate(this);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		// Active scene objects only: prefabs are assets, not in the scene
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;
		internal bool awoken;
		internal bool started;

		// Enabling runs OnEnable on an awoken behaviour of an active object
		public bool enabled
		{
			get { return on; }
			set
			{
				bool was = on;
				on = value;
				if (value && !was && awoken && gameObject.activeInHierarchy)
					Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform up;
		public Vector3 position;

		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}
}
