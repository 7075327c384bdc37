// Stand-in for Unity 4's UnityEngine (an engine, not rebuilt): PlayerPrefs kept in a file the host names,
// and Resources.Load from the Resources/ folder (by extension) or from the prefabs the host registered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Each change is written at once, so a second start sees what the first saved.</summary>
	public static class PlayerPrefs
	{
		internal static string file;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) continue;
				if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (parts[0] == "float") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[1]] = parts[2];
			}
		}

		static void Save()
		{
			if (file == null) return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				text.Append(type).Append('\t').Append(pair.Key).Append('\t').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			File.WriteAllText(file, text.ToString());
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>A registered prefab, else Resources/path.png (Texture2D), .mat (Material) or .wav (AudioClip); null if none.</summary>
		public static Object Load(string path)
		{
			Object found = Engine.Prefab(path);
			if (found != null) return found;
			if (cache.TryGetValue(path, out found)) return found;
			string name = Path.GetFileName(path);
			string file = Path.Combine(Engine.ResourcesFolder, path);
			if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				found = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
			}
			else if (File.Exists(file + ".mat")) found = new Material { name = name };
			else if (File.Exists(file + ".wav")) found = new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file + ".wav")) };
			if (found != null) cache[path] = found;
			return found;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>The data chunk's size over the format's bytes per second.</summary>
		static float WavLength(byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
				if (Encoding.ASCII.GetString(wav, at, 4) == "data") return BitConverter.ToInt32(wav, at + 4) / (float)byteRate;
			return 0;
		}
	}
}
