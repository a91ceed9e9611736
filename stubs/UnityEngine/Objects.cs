// Stand-in for the Unity engine (not Unity itself): objects, components and assets, with only the
// members that src/ and the host in example/ use. Assets (clips, sounds, textures) are blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>False when null or destroyed.</summary>
		public static implicit operator bool(Object exists) {
			return exists is not null && !exists.destroyed;
		}

		/// <summary>A new, empty GameObject named after the original, at that place.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>After t seconds of scaled game time; a null obj is ignored.</summary>
		public static void Destroy(Object obj, float t = 0) {
			if (obj is not null)
				Engine.After(t, obj.Remove);
		}

		internal virtual void Remove() {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>Enters the scene at once.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		/// <summary>Calls the method on every script of the object that has it.</summary>
		public void SendMessage(string methodName) {
			if (GetComponents<MonoBehaviour>().Count(script => Engine.Call(script, methodName)) == 0)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) {
			return Engine.scene.Find(g => g.activeSelf && g.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.scene.Find(g => g.activeSelf && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.FindAll(g => g.activeSelf && g.tag == tag).ToArray();
		}

		internal override void Remove() {
			destroyed = true;
			Engine.scene.Remove(this);
			foreach (var component in components)
				component.destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal override void Remove() {
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeSelf; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>After that much scaled game time; a name the class lacks is logged.</summary>
		public void Invoke(string methodName, float time) {
			Engine.After(time, () => {
				if (!destroyed && !Engine.Call(this, methodName))
					Debug.Log("Invoke: " + GetType().Name + " has no method " + methodName);
			});
		}

		/// <summary>Runs to the first yield now, and each next part when its wait is over.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (!destroyed && routine.MoveNext())
				Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 TransformDirection(float x, float y, float z) {
			return rotation * new Vector3(x, y, z);
		}
	}

	/// <summary>No physics: it moves only by MovePosition, and not along a frozen axis.</summary>
	public class Rigidbody : Component {
		public bool useGravity;
		public RigidbodyConstraints constraints;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position) {
			var now = transform.position;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) position.x = now.x;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) position.y = now.y;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) position.z = now.z;
			transform.position = position;
		}
	}

	/// <summary>Keeps which clips play; a clip plays until it is stopped (no clip has a length).</summary>
	public class Animation : Behaviour, IEnumerable {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState { name = newName };
		}

		/// <summary>Null for a clip the animation lacks.</summary>
		public AnimationState this[string name] {
			get { return states.TryGetValue(name, out var state) ? state : null; }
		}

		/// <summary>StopAll stops the other clips; StopSameLayer those of the clip's layer.</summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) {
			var state = this[animation];
			if (state == null)
				return false;
			foreach (var other in states.Values)
				if (mode == PlayMode.StopAll || other.layer == state.layer)
					other.enabled = false;
			return state.enabled = true;
		}

		/// <summary>No blending: the clip takes over at once.</summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) {
			Play(animation, mode);
		}

		public void Stop() {
			foreach (var state in states.Values)
				state.enabled = false;
		}

		public void Stop(string name) {
			if (this[name] is AnimationState state)
				state.enabled = false;
		}

		public bool IsPlaying(string name) {
			return this[name]?.enabled == true;
		}

		public IEnumerator GetEnumerator() {
			return states.Values.GetEnumerator();
		}
	}

	public class AnimationState {
		public string name;
		public int layer;
		public WrapMode wrapMode;
		/// <summary>True while the clip plays.</summary>
		public bool enabled;
	}

	public class AnimationClip : Object { }

	public class AudioClip : Object { }

	/// <summary>Plays nothing: records each sound for the host to read.</summary>
	public class AudioSource : Behaviour {
		public static readonly List<string> played = new List<string>();

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add(gameObject.name + ": " + clip.name);
		}
	}

	public class Texture : Object {
		public int width;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class Collider : Component { }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public struct Touch {
		public Vector2 position;
	}
}
