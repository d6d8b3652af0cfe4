// Stand-in for the Unity engine: Resources, assets the example registers by path
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// 登録された資源、なければ null
		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}

		public static void UnloadUnusedAssets() { }

		// 例が資源を登録する
		public static void Register(string path, Object asset) { assets[path] = asset; }

		internal static void Clear() { assets.Clear(); }
	}
}
