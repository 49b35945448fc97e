// Stand-in for the Unity engine: the scene objects and values that the target scripts use, no more.
// Positions are plain values: a child does not move with its parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3 { //a point in the scene
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color { //red, green, blue and alpha from 0 to 1
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material {
		public Color color = new Color (1, 1, 1, 1); //white and opaque, as a new material is
	}

	public class GameObject { //an object in the scene, holding its components
		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this; //the component sits on this object
			components.Add (component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.fncAdd (behaviour); //the engine calls its Start before its first frame
			}
			return component;
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws for a tag not defined in
		/// the project.
		/// </summary>
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent (Type type)
		{
			return gameObject.components.Find (type.IsInstanceOfType); //first component of that type, or null
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform FindChild (string name) //the direct child of that name, or null
		{
			return children.Find (child => child.gameObject.name == name);
		}
	}

	public class Renderer : Component {
		public Material material = new Material (); //each renderer has its own material
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (System.Collections.IEnumerator routine)
		{
			Engine.fncStartCoroutine (routine);
		}
	}
}
