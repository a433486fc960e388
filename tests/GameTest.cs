using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with its own data folder (PlayerPrefs, saves, settings).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataFolder;

	protected GameTest()
	{
		EngineHost.Reset();
		dataFolder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataFolder);
		EngineHost.SetDataPath(dataFolder);
		EngineHost.SetRandomSeed(1);
	}

	/// <summary>
	/// A program restart: every object gone, PlayerPrefs read again from the same data folder.
	/// </summary>
	protected void Restart()
	{
		EngineHost.Shutdown();
		EngineHost.Reset();
		EngineHost.SetDataPath(dataFolder);
	}

	/// <summary>
	/// One frame with the key down, then one with it up.
	/// </summary>
	protected static void Press(KeyCode key)
	{
		EngineHost.SetKey(key, true);
		EngineHost.Frame();
		EngineHost.SetKey(key, false);
		EngineHost.Frame();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(dataFolder, true); } catch (IOException) { }
	}
}
