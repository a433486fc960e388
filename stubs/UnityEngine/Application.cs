// Stand-in for UnityEngine.Application (Unity engine, not available here).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Application
	{
		internal static string dataPathSetting;

		public static RuntimePlatform platform = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
			: RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always English here, whatever the machine's language, unlike Unity, which reads it from
		/// the operating system.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static bool isShowingSplashScreen;
		public static string loadedLevelName { get; internal set; } = "";

		// From the setting UNITY_PERSISTENT_DATA_PATH (or EngineHost.SetDataPath), else ./data.
		public static string persistentDataPath
		{
			get
			{
				string path = dataPathSetting ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static void LoadLevel(string name)
		{
			EngineHost.RequestScene(name, -1, null);
		}

		public static void LoadLevel(int index)
		{
			EngineHost.RequestScene(null, index, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			EngineHost.RequestScene(name, -1, operation);
			return operation;
		}

		public static void Quit()
		{
			// Only sets the flag: the process keeps running, and the host's frame loops stop once
			// they see it.
			EngineHost.quitRequested = true;
		}
	}
}
