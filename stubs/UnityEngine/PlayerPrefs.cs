// Stand-in for the Unity engine: PlayerPrefs, typed values kept in <persistentDataPath>/playerprefs.txt
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity keeps prefs in platform storage such as the Windows registry. This stub keeps them
		/// in this dictionary instead, filled on first use from a tab-separated text file under
		/// persistentDataPath, and Save rewrites that file whole.
		/// </summary>
		static Dictionary<string, object> values;	// int, float か string
		static bool dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		// 別の型で入っている値は既定値を返す(Unity と同じ)
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		static void Set(string key, object value)
		{
			Values[key] = value;
			dirty = true;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) dirty = true;
		}

		// 1 行に 1 つ: 型(i/f/s) タブ キー タブ 値
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type, text;
				if (kv.Value is int i) { type = "i"; text = i.ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float f) { type = "f"; text = f.ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; text = (string)kv.Value; }
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			string path = FilePath;
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, path, true);
			dirty = false;
		}

		// Step の終わりに、変わっていれば書く
		internal static void Flush()
		{
			// Nothing is written when no value changed. Unity also writes prefs by itself when the
			// application quits; this stub writes only when Save or this Flush is called.
			if (dirty) Save();
		}

		// ファイルから読み直す(なければ空)
		internal static void Load()
		{
			values = new Dictionary<string, object>();
			dirty = false;
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
					case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
					case "s": values[key] = text; break;
				}
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
