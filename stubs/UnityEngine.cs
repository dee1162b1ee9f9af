// Stand-in for the Unity engine: the members the scripts call, and Scene, the editor's and the
// engine's part. The screen is printed: a Text's name and text, an object shown or hidden, an
// Image's new sprite or new opaque colour, a sound's name when it plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute {
	}

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal bool active = true;

		public bool activeInHierarchy {
			get { return active; }
		}

		public void SetActive(bool value) {
			if (value != active) {
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			}
			active = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
	}

	public class RectTransform : Component {
	}

	public class Sprite : Object {
	}

	/// <summary>
	/// Every clip lasts ClipLength seconds, the clock sound's length.
	/// </summary>
	public class AudioSource : Component {
		private const float ClipLength = 9f;
		private float endsAt = -1f;
		public float time;

		public bool isPlaying {
			get { return Time.time < endsAt; }
		}

		public void Play() {
			Console.WriteLine("sound: " + name);
			endsAt = Time.time + ClipLength - time;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}
	}

	public static class Time {
		public static float deltaTime;
		internal static float time;
		internal static int frameCount;
	}

	public enum KeyCode {
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		Minus, Period, Return, KeypadEnter, Backspace
	}

	public static class Input {
		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) {
			return Array.IndexOf(keys, key) >= 0;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// key=value lines in PlayerPrefs.txt in the working folder, read once, written at each change.
	/// </summary>
	public static class PlayerPrefs {
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		public static string GetString(string key) {
			if (values == null) {
				values = new Dictionary<string, string>();
				foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0]) {
					string[] pair = line.Split('=', 2);
					values[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
				}
			}
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static int GetInt(string key) {
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetString(string key, string value) {
			GetString(key);
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FileName, lines);
		}
	}

	public static class Resources {
		/// <summary>
		/// Finds path.png under Resources/ beside the program; null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
				return null;
			}
			T asset = new T();
			asset.name = path;
			return asset;
		}
	}

	public static class Scene {
		private static List<MonoBehaviour> behaviours;
		private static List<MonoBehaviour> started;
		private static Dictionary<string, object> settings;
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		/// <summary>
		/// One object of each script, serialized fields filled by name: another script's type gets
		/// its object, other Unity objects are made new. Settings by field name: an int is an
		/// array's length, a bool whether it starts shown, else the field's value.
		/// </summary>
		public static void Load(Dictionary<string, object> fieldSettings, params Type[] types) {
			settings = fieldSettings;
			behaviours = new List<MonoBehaviour>();
			started = new List<MonoBehaviour>();
			foreach (Type type in types) {
				behaviours.Add((MonoBehaviour)Create(type, type.Name));
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Fill(behaviour);
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Send(behaviour, "Awake");
			}
		}

		public static T Find<T>() where T : MonoBehaviour {
			return (T)behaviours.Find(behaviour => behaviour is T);
		}

		public static T Get<T>(object owner, string field) {
			return (T)owner.GetType().GetField(field, Members).GetValue(owner);
		}

		/// <summary>
		/// One frame: Start and then, as Unity does, OnApplicationPause(false) for each shown script not
		/// yet started, then Update for each shown script.
		/// </summary>
		public static void Frame(float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			Input.keys = keys;
			foreach (MonoBehaviour behaviour in behaviours.FindAll(behaviour => behaviour.gameObject.active && !started.Contains(behaviour))) {
				started.Add(behaviour);
				Send(behaviour, "Start");
				Send(behaviour, "OnApplicationPause", false);
			}
			foreach (MonoBehaviour behaviour in behaviours.FindAll(behaviour => behaviour.gameObject.active)) {
				Send(behaviour, "Update");
			}
			Input.keys = new KeyCode[0];
		}

		public static void Pause(bool pause) {
			foreach (MonoBehaviour behaviour in behaviours) {
				Send(behaviour, "OnApplicationPause", pause);
			}
		}

		/// <summary>
		/// As in Unity, an exception is printed and the game goes on.
		/// </summary>
		public static void Send(object target, string method, params object[] args) {
			MethodInfo info = target.GetType().GetMethod(method, Members);
			try {
				info?.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		private static Object Create(Type type, string name) {
			Object made = (Object)Activator.CreateInstance(type);
			made.name = name;
			GameObject gameObject = made as GameObject;
			if (made is Component) {
				gameObject = new GameObject();
				gameObject.name = name;
				((Component)made).gameObject = gameObject;
			}
			if (settings.GetValueOrDefault(name) is bool) {
				gameObject.active = (bool)settings[name];
			}
			return made;
		}

		private static object Make(Type type, string name) {
			if (type.IsArray) {
				Array array = Array.CreateInstance(type.GetElementType(), (int)settings[name]);
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(Make(type.GetElementType(), name + "[" + i + "]"), i);
				}
				return array;
			}
			MonoBehaviour inScene = behaviours.Find(behaviour => type.IsInstanceOfType(behaviour));
			if (inScene != null) {
				return inScene;
			}
			Object made = Create(type, name);
			if (made is MonoBehaviour) {
				Fill(made);
			}
			return made;
		}

		private static void Fill(object behaviour) {
			foreach (FieldInfo field in behaviour.GetType().GetFields(Members | BindingFlags.DeclaredOnly)) {
				Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
				if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) {
					continue;
				}
				if (typeof(Object).IsAssignableFrom(type)) {
					field.SetValue(behaviour, Make(field.FieldType, field.Name));
				} else if (settings.ContainsKey(field.Name)) {
					field.SetValue(behaviour, settings[field.Name]);
				}
			}
		}
	}
}

namespace UnityEngine.UI {

	/// <summary>
	/// Prints when its text changes, or when it is set again after a frame or more left alone.
	/// </summary>
	public class Text : Component {
		private string value = string.Empty;
		private int setAt = -2;
		public Color color;

		public string text {
			get { return value; }
			set {
				if (value != this.value || Time.frameCount > setAt + 1) {
					Console.WriteLine(name + ": " + value);
				}
				this.value = value;
				setAt = Time.frameCount;
			}
		}
	}

	/// <summary>
	/// Starts clear, as the scene's flash images do.
	/// </summary>
	public class Image : Component {
		private Color value = new Color(1f, 1f, 1f, 0f);
		private Sprite sprite;

		public Color color {
			get { return value; }
			set {
				if (value.a >= 1f && !value.Equals(this.value)) {
					Console.WriteLine(name + ": " + value);
				}
				this.value = value;
			}
		}

		public Sprite overrideSprite {
			get { return sprite; }
			set {
				if (value != sprite) {
					Console.WriteLine(name + ": " + (value == null ? "none" : value.name));
				}
				sprite = value;
			}
		}
	}

	public class Button : Component {
		public void Select() {
		}
	}

	public class InputField : Component {
		public string text = string.Empty;
	}
}
