// Stand-in for the Unity engine's objects and components: nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			FrameStepper.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var component in components) {
				if (component is T found) return found;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine { routine = routine, owner = this };
			FrameStepper.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines() {
			foreach (var coroutine in FrameStepper.coroutines) {
				if (coroutine.owner == this) coroutine.done = true;
			}
		}
	}

	public class Transform : Component {
		private Transform currentParent;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent {
			get => currentParent;
			set {
				currentParent?.children.Remove(this);
				currentParent = value;
				value?.children.Add(this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		// Not Unity's: the clips played by PlayOneShot, in order, for the host and tests to see.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Only records the clip, ignoring volumeScale and playing nothing, unlike Unity, which
		/// plays it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class TextAsset : Object {
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture2D : Object {
		/// <summary>
		/// Keeps no size or pixels, unlike Unity, which makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) {}
	}

	public class GUIStyle {}
}
