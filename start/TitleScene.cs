// The title scene as the engine would load it: its objects wired inactive, then activated, so each
// Awake sees its fields. Art, text and sound are blank placeholders.
using UnityEngine;

/// <summary>
/// Wires objects in order and activates the logo last, so the timer and the logo's parts already
/// exist and are active when TitleLogo awakes.
/// </summary>
public static class TitleScene
{
	/// <summary>
	/// Written into both thisVersion and latestVersion, so the checker treats the running version
	/// as the latest one.
	/// </summary>
	public const int ThisVersion = 194;

	public static void Build()
	{
		// The settings and language managers are created active, so in Unity their Awake runs at
		// once, before anything below exists.
		GameObject settingsObject = new GameObject("SettingsManager");
		settingsObject.AddComponent<SettingsManager>();

		GameObject languageObject = new GameObject("LanguageManager");
		languageObject.AddComponent<LanguageManager>();

		VersionChecker versionChecker = Inactive("VersionChecker").AddComponent<VersionChecker>();
		versionChecker.thisVersion = ThisVersion;
		versionChecker.latestVersion = ThisVersion;
		versionChecker.subPoint = "";

		// Only a name and a tag are set; the object carries no component.
		GameObject platform = new GameObject("IS_DESKTOP");
		platform.tag = "IS_DESKTOP";

		GameObject timerObject = Inactive("TitleLoadingTimer");
		timerObject.tag = "TitleLoadingTimer";
		TitleLoadingTimer timer = timerObject.AddComponent<TitleLoadingTimer>();

		GameObject logoObject = Inactive("TitleLogo");
		logoObject.AddComponent<GUITexture>();
		TitleLogo logo = logoObject.AddComponent<TitleLogo>();
		logo.guiTexture_title = Inactive("Title").AddComponent<GUITexture>();
		logo.taptapHealthGroup = Inactive("HealthGroup").AddComponent<CanvasGroup>();
		logo.jpubSubtitleTexture = Inactive("Subtitle").AddComponent<GUITexture>();
		logo.canvasObject = Inactive("Canvas");
		logo.canvasGroup = logo.canvasObject.AddComponent<CanvasGroup>();
		logo.version = Inactive("Version").AddComponent<GUIText>();
		logo.copyright = Inactive("Copyright").AddComponent<GUIText>();
		logo.loadingText = Inactive("LoadingText").AddComponent<GUIText>();
		logo.dingSound = Inactive("Ding").AddComponent<AudioSource>();
		logo.versionChecker = versionChecker;
		logo.soulRotator = Inactive("SoulRotator");
		logo.loadingBar = Inactive("LoadingBar");
		logo.androidLoadingText = Inactive("AndroidLoadingText");
		// The timer is linked to the logo before either object becomes active.
		timer.titleLogo = logo;

		// Activates each object holding a listed component. SoulRotator, LoadingBar and
		// AndroidLoadingText stay inactive; Canvas is activated through its CanvasGroup.
		foreach (Component c in new Component[] { versionChecker, timer, logo.guiTexture_title, logo.taptapHealthGroup,
			logo.jpubSubtitleTexture, logo.canvasGroup, logo.version, logo.copyright, logo.loadingText, logo.dingSound })
			c.gameObject.SetActive(true);
		logoObject.SetActive(true);
	}

	/// <summary>
	/// Deactivating right after creation, before any AddComponent, keeps added components from
	/// awaking until SetActive(true).
	/// </summary>
	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
