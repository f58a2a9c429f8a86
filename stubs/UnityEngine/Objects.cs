// Stand-in for the game engine's object model (UnityEngine): objects, components and the
// behaviours whose messages the frame loop in Engine.cs calls. Plain: only what the game's
// scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		// A prefab or scene object is copied with its components; a component gives the copy's
		// component of the same type.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			Component result = null;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				// MemberwiseClone copies fields shallowly, so lists and arrays in a component are
				// shared between original and copy, whereas Unity deep-copies serialized fields;
				// the copy is also active whatever the source's state, unlike Unity.
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.destroyed = false;
				if (clone is MonoBehaviour mb)
					mb.started = false;
				if (clone is AudioSource au)
					au.played = new List<string>();
				copy.components.Add(clone);
				if (ReferenceEquals(c, original))
					result = clone;
			}
			foreach (Component c in copy.components)
				Engine.Awaken(c);
			return result ?? (Object)copy;
		}

		/// <summary>
		/// Takes effect at once here, so the object tests as null right after the call and
		/// OnDestroy is never sent; Unity defers destruction to the end of the frame and sends
		/// OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is null)
				return;
			if (obj is GameObject go)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				Engine.objects.Remove(go);
			}
			else
			{
				obj.destroyed = true;
				if (obj is Component c && c.gameObject != null)
					c.gameObject.components.Remove(c);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool asset;
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// An undefined tag gives null here; Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.active && !go.asset)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		// Messages are found by name, private ones too, as the engine does.
		// Looked up once a type and message, since the frame loop sends every frame.
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

		internal bool Send(string message, params object[] args)
		{
			(Type, string, int) key = (GetType(), message, args.Length);
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				for (Type k = key.Item1; k != null && m == null; k = k.BaseType)
					foreach (MethodInfo candidate in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == message && candidate.GetParameters().Length == args.Length)
							m = candidate;
				messages[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(this, args);
				if (result is IEnumerator e)
					StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException);
			}
			return true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		float resumeAt;
		WWW waitingOn;
		int readyFrame;

		internal bool Ready()
		{
			if (Time.frameCount < readyFrame)
				return false;
			if (waitingOn != null && !waitingOn.isDone)
				return false;
			return Time.time >= resumeAt;
		}

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			readyFrame = Time.frameCount + 1;
			waitingOn = routine.Current as WWW;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			resumeAt = w != null ? Time.time + w.seconds : 0f;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class Camera : Behaviour
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Records what plays, so the host and tests can tell which sounds a script played.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		public List<string> played = new List<string>();
		float playingUntil = -1f;

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void PlayOneShot(AudioClip c)
		{
			Record(c);
			playingUntil = Math.Max(playingUntil, Time.time + (c == null ? 0f : c.length));
		}

		public void Play()
		{
			Record(clip);
			playingUntil = loop ? float.MaxValue : Time.time + (clip == null ? 0f : clip.length);
		}

		/// <summary>
		/// The delay is ignored here; Unity starts playback after that many samples.
		/// </summary>
		public void Play(ulong delay)
		{
			Play();
		}

		public void Stop()
		{
			playingUntil = -1f;
		}

		void Record(AudioClip c)
		{
			string n = c == null ? "(none)" : c.name;
			played.Add(n);
			Engine.Print("[sound] " + gameObject.name + ": " + n);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Texture
	{
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Pixels are not stored here, nor uploaded by Apply, unlike Unity.
		/// </summary>
		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
