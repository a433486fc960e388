// Stand-in for UnityEngine.Resources (Unity engine, not available here): text assets from Resources/<path>.txt; prefabs only as the host adds them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Host side: an asset kept under a Resources folder at this path (a test's prefab). Gone with its object.
		/// </summary>
		public static void AddAsset(string path, Object asset)
		{
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object added;
			if (assets.TryGetValue(path, out added) && added != null) return added;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
