// Stand-in for the Unity engine: Time, Input, Application, Screen, QualitySettings and Debug
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;		// スケールされた経過時間

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			now = 0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			timeScale = 1f;
		}
	}

	// 例が入れた入力は次の Step の間だけ見える
	public static class Input
	{
		static bool tapQueued, tapNow;
		static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && tapNow; }
		/// <summary>
		/// A Tap makes button 0 both down and up in the same frame. In Unity these come in the
		/// frame where the button is pressed and the frame where it is released.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && tapNow; }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }

		// 次の Step だけ: ボタン 0 の Down と Up、mousePosition
		public static void Tap(Vector3 screenPos)
		{
			tapQueued = true;
			mousePosition = screenPos;
		}

		internal static void BeginFrame()
		{
			tapNow = tapQueued;
			tapQueued = false;
			keysNow.Clear();
			keysNow.UnionWith(keysQueued);
			keysQueued.Clear();
		}

		internal static void EndFrame()
		{
			tapNow = false;
			keysNow.Clear();
		}

		internal static void Clear()
		{
			tapQueued = false;
			keysQueued.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		static string dataDir;

		// LANG が ja で始まれば日本語、それ以外は英語
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = System.Environment.GetEnvironmentVariable("LANG") ?? "";
				// Only English or Japanese can come back, chosen from LANG, while Unity reports
				// the operating system's language.
				return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		// 既定は $HOME/.local/share/dungeon-game(なければ作る)
		public static string persistentDataPath
		{
			get
			{
				if (dataDir == null)
				{
					string home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
					dataDir = Path.Combine(home, ".local", "share", "dungeon-game");
				}
				Directory.CreateDirectory(dataDir);
				return dataDir;
			}
			set { dataDir = value; }
		}

		/// <summary>
		/// This is the same folder as persistentDataPath, while in Unity dataPath is the game's own
		/// data folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }

		public static string loadedLevelName { get; internal set; } = "";

		// フレームの中ならフレームの終わりに読み込む
		public static void LoadLevel(string name) { Host.RequestLoad(name); }

		// ブラウザは作り直していないので、開くアドレスを出すだけ
		public static void OpenURL(string url) { System.Console.WriteLine("open url: " + url); }

		// 白い小さな PNG を書く。相対パスは persistentDataPath の下
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllBytes(path, Png.Blank(8, 8));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Setting this only stores the number; in Unity it controls when the device screen dims.
		/// </summary>
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	// 手で組む白い PNG(IHDR, IDAT は無圧縮の zlib, IEND)
	internal static class Png
	{
		static uint[] table;

		internal static byte[] Blank(int width, int height)
		{
			var raw = new List<byte>();
			for (int y = 0; y < height; y++)
			{
				raw.Add(0);		// フィルタなし
				for (int x = 0; x < width * 3; x++) raw.Add(255);
			}
			var z = new List<byte> { 0x78, 0x01, 0x01 };	// zlib ヘッダ、最後の無圧縮ブロック
			int len = raw.Count;
			z.Add((byte)len);
			z.Add((byte)(len >> 8));
			z.Add((byte)~len);
			z.Add((byte)(~len >> 8));
			z.AddRange(raw);
			uint a = 1, b = 0;
			foreach (byte v in raw)
			{
				a = (a + v) % 65521;
				b = (b + a) % 65521;
			}
			AddBig(z, (b << 16) | a);

			var png = new List<byte> { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			var ihdr = new List<byte>();
			AddBig(ihdr, (uint)width);
			AddBig(ihdr, (uint)height);
			ihdr.AddRange(new byte[] { 8, 2, 0, 0, 0 });	// 8 bit, RGB
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z);
			Chunk(png, "IEND", new List<byte>());
			return png.ToArray();
		}

		static void Chunk(List<byte> png, string type, List<byte> data)
		{
			AddBig(png, (uint)data.Count);
			var body = new List<byte>();
			foreach (char c in type) body.Add((byte)c);
			body.AddRange(data);
			png.AddRange(body);
			AddBig(png, Crc(body));
		}

		static void AddBig(List<byte> list, uint v)
		{
			list.Add((byte)(v >> 24));
			list.Add((byte)(v >> 16));
			list.Add((byte)(v >> 8));
			list.Add((byte)v);
		}

		static uint Crc(List<byte> data)
		{
			if (table == null)
			{
				table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte v in data) crc = table[(crc ^ v) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
