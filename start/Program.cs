// The program's start: the engine's part and no more. It registers the title scene, loads it and runs
// frames at a fixed step until the game quits or asks for a scene that is not built here.
// The data folder is UNITY_PERSISTENT_DATA_PATH (default ./data), or the argument --data <folder>.
using UnityEngine;

public static class Program
{
	const float Step = 1f / 60f;
	const float MaxSeconds = 600f;

	public static int Main(string[] args)
	{
		if (args.Length > 1 && args[0] == "--data")
			EngineHost.SetDataPath(args[1]);

		EngineHost.RegisterScene("Title", TitleScene.Build);
		EngineHost.LoadScene(0);

		float elapsed = 0f;
		while (!EngineHost.quitRequested && EngineHost.lastSceneNotInBuild == null && elapsed < MaxSeconds)
		{
			EngineHost.Frame(Step);
			elapsed += Step;
		}

		EngineHost.Shutdown();
		return 0;
	}
}
