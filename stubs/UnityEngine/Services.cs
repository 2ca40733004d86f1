// Stand-in for Unity's assets and services: textures, audio, PlayerPrefs, JsonUtility, Resources, Android bridge, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width => m_Width;
		public int height => m_Height;
	}

	public class Texture2D : Texture
	{
		readonly Color[] m_Pixels;

		/// <summary>
		/// The format and mip chain are ignored and each pixel is a full Color, so an alpha set
		/// here reads back from GetPixel, unlike Unity's RGB24, which keeps 8-bit RGB and gives
		/// alpha 1.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[width * height];
		}


		// (0, 0) is the bottom left; outside coordinates are clamped
		public Color GetPixel(int x, int y) => m_Pixels[Math.Clamp(y, 0, m_Height - 1) * m_Width + Math.Clamp(x, 0, m_Width - 1)];

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
		}

		// there is no GPU copy to upload: the pixels above are the texture
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			const int bpp = 3;
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + m_Width * bpp];
				for (int y = m_Height - 1; y >= 0; y--)
				{
					for (int x = 0; x < m_Width; x++)
					{
						Color c = m_Pixels[y * m_Width + x];
						int i = 1 + x * bpp;
						row[i] = Byte(c.r);
						row[i + 1] = Byte(c.g);
						row[i + 2] = Byte(c.b);
					}
					z.Write(row);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			BigEndian(header, 0, (uint)m_Width);
			BigEndian(header, 4, (uint)m_Height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static byte Byte(float v) => (byte)MathF.Round(Mathf.Clamp01(v) * 255f);

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			var b = new byte[12 + body.Length];
			BigEndian(b, 0, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			body.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + body.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			BigEndian(b, 8 + body.Length, ~crc);
			s.Write(b);
		}
	}

	public static class ScreenCapture
	{
		// nothing is rendered: a black picture of the screen's size
		public static Texture2D CaptureScreenshotAsTexture()
		{
			var t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false) { name = "Screenshot" };
			for (int y = 0; y < t.height; y++)
				for (int x = 0; x < t.width; x++) t.SetPixel(x, y, Color.black);
			return t;
		}
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text => m_Text;
	}

	public sealed class AudioClip : Object
	{
		float m_Length;
		public float length => m_Length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the length is kept: channels, stream and sample data are ignored, so a clip
			// here holds no samples.
			return new AudioClip { m_Name = name, m_Length = (float)lengthSamples / frequency };
		}
	}

	// nothing is heard: isPlaying ends after the clip's length in game time unless it loops
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop, m_Mute;
		[SerializeField] float m_Volume = 1;
		bool m_Playing;
		double m_Start;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { if (!ReferenceEquals(m_Clip, value)) m_Playing = false; m_Clip = value; }
		}
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		public bool isPlaying => m_Playing && m_Clip != null && isActiveAndEnabled && (m_Loop || EngineLoop.s_Time - m_Start < m_Clip.length);

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			m_Playing = true;
			m_Start = EngineLoop.s_Time;
		}

	}

	// kept in one JSON file in persistentDataPath, written at every change
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store = new Store();

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		internal static void Load()
		{
			s_Store = !string.IsNullOrEmpty(Application.persistentDataPath) && File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		}

		public static void Save()
		{
			if (string.IsNullOrEmpty(Application.persistentDataPath)) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		static void Set<T>(Dictionary<string, T> dict, string key, T value)
		{
			DeleteKey(key);
			dict[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) => Set(s_Store.Int, key, value);
		public static void SetFloat(string key, float value) => Set(s_Store.Float, key, value);
		public static void SetString(string key, string value) => Set(s_Store.String, key, value);
		public static int GetInt(string key, int defaultValue = 0) => s_Store.Int.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => s_Store.Float.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => s_Store.String.TryGetValue(key, out string v) ? v : defaultValue;

		public static void DeleteKey(string key)
		{
			if (s_Store.Int.Remove(key) | s_Store.Float.Remove(key) | s_Store.String.Remove(key)) Save();
		}
	}

	// Unity's rules: fields that are public or [SerializeField], no properties
	public static class JsonUtility
	{
		/// <summary>
		/// Unlike Unity's JsonUtility, nested types need no [Serializable], and fields Unity cannot
		/// write, such as dictionaries, are handled by System.Text.Json rather than skipped.
		/// </summary>
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { OnlyFields } },
		};

		static void OnlyFields(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			foreach (JsonPropertyInfo p in info.Properties.ToArray())
				if (p.AttributeProvider is PropertyInfo) info.Properties.Remove(p);
			for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsDefined(typeof(SerializeField), false)) continue;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = f.GetValue;
					p.Set = f.SetValue;
					info.Properties.Add(p);
				}
		}

		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
	}

	public static class Resources
	{
		// a registered asset (a component asked of a prefab comes from its root), else a text file in Resources/
		public static T Load<T>(string path) where T : Object
		{
			if (EngineLoop.s_Resources.TryGetValue(path, out Object asset))
			{
				if (asset is T t) return t;
				return asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null;
			}
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}
	}

	// the device is not rebuilt: each call prints what it asks of it
	public class AndroidJavaObject
	{
		internal string m_Expr;

		internal AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			m_Expr = "new " + className + "(" + Args(args) + ")";
		}

		static string Args(object[] args) => string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a is AndroidJavaObject o ? o.m_Expr : a?.ToString() ?? "null"));

		T Ask<T>(string call, bool print)
		{
			if (print) EngineLoop.Out.WriteLine("Android " + call);
			// Any return type but AndroidJavaObject gives its default (0, false or null) rather
			// than a value from Java.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { m_Expr = call } : default;
		}

		public T GetStatic<T>(string fieldName) => Ask<T>(m_Expr + "." + fieldName, false);
		public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
		public void Call(string methodName, params object[] args) => Ask<object>(m_Expr + "." + methodName + "(" + Args(args) + ")", true);
		public T Call<T>(string methodName, params object[] args) => Ask<T>(m_Expr + "." + methodName + "(" + Args(args) + ")", true);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { m_Expr = className; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	using UnityEngine.Events;

	public enum LoadSceneMode { Single }

	// the player's one scene
	public struct Scene
	{
		internal int m_Handle;
		public bool IsValid() => m_Handle != 0;
		/// <summary>
		/// Build index, name and path are fixed for any valid handle, where Unity reports the
		/// loaded scene's own values.
		/// </summary>
		public int buildIndex => IsValid() ? 0 : -1;
		public string name => IsValid() ? "Main" : null;
		public string path => IsValid() ? "Assets/Scenes/Main.unity" : null;
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, Scene> activeSceneChanged;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount => 1;
		public static Scene GetActiveScene() => new Scene { m_Handle = 1 };

		public static Scene GetSceneAt(int index)
		{
			if (index != 0) throw new ArgumentException("Invalid scene index " + index);
			return GetActiveScene();
		}

		// the first frame after a reset: the scene has loaded and become the active one
		internal static void RaiseLoaded()
		{
			activeSceneChanged?.Invoke(default, GetActiveScene());
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void RaiseUnloaded() { sceneUnloaded?.Invoke(GetActiveScene()); }
	}
}
