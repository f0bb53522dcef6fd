// Stand-in for the Unity engine (UnityEngine): the frame loop, time, input, screen, log and GUI that a host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> _scene = new List<GameObject>();
		internal static readonly Dictionary<Object, float> _destroys = new Dictionary<Object, float>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

		internal static GameObject[] Active() => _scene.Where(g => g.activeSelf).ToArray();

		// Start, physics, Update, OnGUI, then the destroys that are due.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach(var g in Active()) {
				foreach(var behaviour in g._components.OfType<MonoBehaviour>().Where(b => !b._started).ToArray()) {
					behaviour._started = true;
					Send(behaviour, "Start", null);
				}
			}
			Physics();
			SendStarted("Update");
			GUI.Labels.Clear();
			SendStarted("OnGUI");
			foreach(var due in _destroys.Where(d => d.Value <= Time.time).ToArray()) {
				_destroys.Remove(due.Key);
				due.Key.Kill();
			}
			Input._released.Clear();
		}

		// Empties the scene, time, input and stored resources.
		public static void Reset() {
			foreach(var g in _scene.ToArray()) g.Kill();
			_destroys.Clear();
			_touching.Clear();
			Resources._stored.Clear();
			GUI.Labels.Clear();
			Time.time = Time.deltaTime = 0;
			Input._held.Clear();
			Input._released.Clear();
			Input.mousePosition = Vector3.zero;
		}

		// No gravity, no drag; bodies pass through each other.
		static void Physics() {
			var colliders = new List<Collider>();
			foreach(var g in Active()) {
				var body = g.rigidbody;
				if(body != null && !body.isKinematic) {
					g.transform.position += body.velocity * Time.deltaTime;
					var spin = body.angularVelocity;
					g.transform.rotation = Quaternion.AngleAxis(spin.magnitude * Time.deltaTime * Mathf.Rad2Deg, spin) * g.transform.rotation;
				}
				colliders.AddRange(g._components.OfType<Collider>());
			}
			var touching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; ++i) {
				for(int j = i + 1; j < colliders.Count; ++j) {
					Collider a = colliders[i], b = colliders[j];
					if(a.rigidbody == null && b.rigidbody == null) continue;
					if((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					touching.Add((a, b));
					if(_touching.Contains((a, b))) continue;
					Hit(a, b);
					Hit(b, a);
				}
			}
			_touching = touching;
		}

		// The impact is the relative velocity times the other body's mass (1 where it has no Rigidbody).
		static void Hit(Collider self, Collider other) {
			var relative = Velocity(other) - Velocity(self);
			Send(self.gameObject, "OnCollisionEnter", new Collision {
				contacts = new[] { new ContactPoint { otherCollider = other } },
				impactForceSum = relative * (other.rigidbody != null ? other.rigidbody.mass : 1)
			});
		}

		static Vector3 Velocity(Collider c) => c.rigidbody != null ? c.rigidbody.velocity : Vector3.zero;

		// A script made during this frame gets its Start, and then its Updates, from the next frame on.
		static void SendStarted(string message) {
			foreach(var g in Active()) {
				foreach(var behaviour in g._components.OfType<MonoBehaviour>().Where(b => b._started).ToArray()) Send(behaviour, message, null);
			}
		}

		internal static void Send(GameObject g, string message, object argument = null) {
			foreach(var behaviour in g._components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, message, argument);
		}

		// Messages are found by name, public or private; an exception is logged and the frame goes on.
		static void Send(MonoBehaviour behaviour, string message, object argument) {
			var key = (behaviour.GetType(), message);
			if(!_messages.TryGetValue(key, out var method)) {
				_messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if(method == null) return;
			try {
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch(TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode { A, D, S, W, Space, Mouse0, Mouse1 }

	public static class Input {
		internal static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _released = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) => _held.Contains(key);
		// True through the one frame after the release.
		public static bool GetKeyUp(KeyCode key) => _released.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);

		public static void SetKey(KeyCode key, bool down) {
			if(down) _held.Add(key);
			else if(_held.Remove(key)) _released.Add(key);
		}
	}

	public static class Debug {
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("exception: " + e.Message); }
		// No renderer: lines are not drawn.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {}
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) {}
	}

	// No screen: the labels of the last frame's OnGUI are kept for the host to read.
	public static class GUI {
		public static readonly List<string> Labels = new List<string>();
		public static void Label(Rect position, string text) { Labels.Add(text); }
	}

	public class UnityException : Exception {}
}
