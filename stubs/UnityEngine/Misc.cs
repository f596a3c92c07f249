// Stand-in for the Unity engine's assets and services (renderers, materials, sprites, lightmaps, Debug, Gizmos, attributes, Resources, PlayerPrefs): plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class Sprite : Object { }

	public class Material : Object
	{
		public Material() { }
		/// <summary>
		/// Copies only color and name, while Unity's copy constructor copies every property of the
		/// source material.
		/// </summary>
		public Material(Material source) { color = source.color; name = source.name; }
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material m_material;
		[NonSerialized] bool m_own;
		public bool enabled { get; set; } = true;
		// As Unity: each renderer gets its own copy of its material on first use.
		public Material material
		{
			get
			{
				if (!m_own) { m_material = m_material == null ? new Material() : new Material(m_material); m_own = true; }
				return m_material;
			}
			set { m_material = value; m_own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public sealed class LightmapData { }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	// Draws nothing.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		public SpaceAttribute(float height) { this.height = height; }
	}

	// AddComponent adds the named component first when missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class TextAsset : Object
	{
		internal string m_text = "";
		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}

	// Loads the game assembly's embedded resource "Resources/<path>.<ext>" as a TextAsset.
	public static class Resources
	{
		public static Object Load(string path)
		{
			var assembly = typeof(Resources).Assembly;
			string prefix = "Resources/" + path + ".";
			foreach (string resource in assembly.GetManifestResourceNames())
			{
				string n = resource.Replace('\\', '/');
				if (!n.StartsWith(prefix) || n.IndexOf('.', prefix.Length) >= 0) continue;
				using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource), Encoding.UTF8))
					return new TextAsset { name = path.Substring(path.LastIndexOf('/') + 1), m_text = reader.ReadToEnd() };
			}
			return null;
		}
		/// <summary>
		/// Load only ever makes TextAssets, so asking for any other asset type, such as a Sprite,
		/// gives null here, where Unity would load that asset.
		/// </summary>
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	// Kept in PlayerPrefs.txt in the working folder (one "type, key, value" line each, tab separated),
	// read on first use and written on every change.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_values;
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, object>();
				if (File.Exists(FileName))
					foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						s_values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return s_values;
			}
		}
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string v = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(v));
			}
			File.WriteAllLines(FileName, lines, new UTF8Encoding(false));
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
