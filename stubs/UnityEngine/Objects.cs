// Stand-in for the Unity engine (UnityEngine): objects, components and the scene, as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool _destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = original as GameObject;
			if(source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy._components.Clear();
			foreach(var component in source._components) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if(clone is MonoBehaviour behaviour) behaviour._started = false;
				copy._components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o) { Destroy(o, 0); }

		public static void Destroy(Object o, float t) {
			if(o && !Engine._destroys.ContainsKey(o)) Engine._destroys[o] = Time.time + t;
		}

		internal void Kill() {
			if(this is GameObject g) {
				Engine.Send(g, "OnDestroy");
				foreach(var component in g._components) component._destroyed = true;
				Engine._scene.Remove(g);
			}
			_destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.Active().SelectMany(g => g._components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine._scene.Add(this);
		}

		public Transform transform => (Transform)_components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component => _components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			_components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		// There is no hierarchy here: the object itself is where Unity looks first.
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool _started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		// Radians per second about world axes.
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
	}

	// Every collider is a sphere.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class Collision {
		public ContactPoint[] contacts;
		public Vector3 impactForceSum;
	}

	public struct ContactPoint {
		public Collider otherCollider;
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// p.x, p.y in pixels from the bottom-left; p.z the distance along the camera's forward.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var local = new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
		}
	}

	public class AudioClip : Object {}

	// No sound device: each sound is one line on the console.
	public class AudioSource : Component {
		public float pitch = 1;
		public void Play() { Console.WriteLine("sound: " + gameObject.name + " at " + transform.position + ", pitch " + pitch.ToString("F2")); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("sound: " + clip.name + " at " + position + ", pitch 1.00"); }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> _stored = new Dictionary<string, Object>();
		public static Object Load(string path) => _stored.GetValueOrDefault(path);
		public static void Add(string path, Object o) { _stored[path] = o; }
	}
}
