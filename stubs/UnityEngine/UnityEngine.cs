//Stand-in for the Unity engine: draws nothing.
//The start in example/ calls Start and Update.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		//Copy of the prefab in a new GameObject
		public static Transform Instantiate (Transform prefab)
		{
			Transform copy = new GameObject (prefab.gameObject.name).transform;
			copy.position = prefab.position;
			copy.localScale = prefab.localScale;
			return copy;
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class MonoBehaviour : Component {
	}

	public class GameObject : Object {

		public Transform transform;
		public bool activeSelf = true;

		//Scripts added to this object
		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		//Calls the method on each component, as Unity calls Start and Update
		public void SendMessage (string methodName)
		{
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, null);
				}
			}
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public void Translate (float x, float y, float z)
		{
			position = new Vector3 (position.x + x, position.y + y, position.z + z);
		}

		//Keeps the position, as Unity does by default
		public void SetParent (Transform parent)
		{
			this.parent = parent;
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)System.Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public static class Random {

		static System.Random random = new System.Random ();

		//min included, max left out
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Time {

		//Seconds since the last frame, set by whatever plays the frames
		public static float deltaTime;
	}
}
