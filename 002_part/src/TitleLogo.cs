using UnityEngine;

public class TitleLogo : MonoBehaviour
{
	[Header("TapTap")]
	public Texture taptapTitleTexture;
	public GUITexture guiTexture_title;
	public CanvasGroup taptapHealthGroup;

	[Header("Jpub")]
	public GUITexture jpubSubtitleTexture;

	[Header("Canvas")]
	public GameObject canvasObject;
	public CanvasGroup canvasGroup;

	public bool fadingIn;
	public SmoothStepHelper ssh;
	public bool fadingInVersionStuff;
	public bool fadingInCopyrightStuff;
	public GUIText version;
	public GUIText copyright;
	public AudioSource dingSound;

	public VersionChecker versionChecker;

	public AsyncOperation asyncOperation;

	public GUIText loadingText;

	public static float duration = 0.9f;

	public float pixelOffsetFloat;

	public GameObject soulRotator;
	public GameObject loadingBar;
	public GameObject androidLoadingText;

	public bool hasBegun;

	void Awake()
	{
		taptapHealthGroup.gameObject.SetActive(false);

		canvasObject.SetActive(false);

		jpubSubtitleTexture.gameObject.SetActive(false);

		// Stops the device screen from dimming or sleeping while the title sequence and load run.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		#region Fade In Stuff

		Color thisColor = version.color;
		thisColor.a = 0;
		version.color = thisColor;

		thisColor = copyright.color;
		thisColor.a = 0;
		copyright.color = thisColor;

		// Wipes every stored pref the first time this key is missing, then records the key and
		// saves, so later launches keep their prefs.
		if(!PlayerPrefs.HasKey("Alpha194Initialised")) {
			Debug.Log("Deleting prefs for Alpha 194");
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Alpha194Initialised", 1);
			PlayerPrefsManager.SavePlayerPrefs();
		}

		#endregion

		CursorManager.LockCursorToWindow(true);

		GUITexture guiTexture = GetComponent<GUITexture>();

		Color newColor = guiTexture.color;
		newColor.a = 0f;
		guiTexture.color = newColor;

		fadingIn = true;

		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder( LanguageManager.GetString("TitleScreen_VersionNumber") );
		stringBuilder.Replace("%NUMBER%", versionChecker.thisVersion + versionChecker.subPoint );

		version.text = stringBuilder.ToString();

		// Keeps Update idle until Begin assigns ssh; Update reads ssh in every branch.
		this.enabled = false;

		DoSplashScreenCheck();
	}

	public void DoSplashScreenCheck()
	{
		// On scenes tagged for iOS, this polls again every 0.2 s while Unity's splash is still
		// showing. Otherwise it cancels all pending invokes on this component and starts Begin 0.9
		// s later.
		if( GameObject.FindWithTag("IS_IOS") && Application.isShowingSplashScreen )
		{
			Invoke("DoSplashScreenCheck", 0.2f);
		}
		else
		{
			CancelInvoke();

			Invoke("Begin", 0.9f);
		}
	}

	public void Begin()
	{
		// The first phase is short: the logo reaches half alpha over 0.1 s, since Awake already
		// set fadingIn.
		ssh = SmoothStepHelper.CreateWithDuration( 0.1f );

		dingSound.Play();

		if( LanguageManager.Global.currentLanguage == Language.Japanese )
		{
			jpubSubtitleTexture.gameObject.SetActive(true);
		}

		this.enabled = true;
	}

	public void FadeOut()
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);

		this.enabled = true;
	}

	public void FadeInVersionStuff()
	{
		fadingInVersionStuff = true;
		ssh = SmoothStepHelper.CreateWithDuration(duration);

		this.enabled = true;
	}

	public void FadeInCopyrightStuff()
	{
		fadingInCopyrightStuff = true;
		ssh = SmoothStepHelper.CreateWithDuration(duration);

		this.enabled = true;
	}

	void Update()
	{
		if( fadingIn )
		{
			GUITexture guiTexture = GetComponent<GUITexture>();
			
			Color thisColor = guiTexture.color;
			thisColor.a = Mathf.SmoothStep(0f, 0.5f, ssh.GetPercentage());
			guiTexture.color = thisColor;

			if( LanguageManager.Global.currentLanguage == Language.Japanese )
			{
				// The Japanese subtitle copies the logo's colour, so both fade together.
				jpubSubtitleTexture.color = guiTexture.color;
			}

			if( ssh.IsDone() )
			{
				// Once this fade is done the component sleeps, and the version fade starts
				// duration (0.9 s) later.
				Invoke("FadeInVersionStuff", TitleLogo.duration);

				fadingIn = false;
				this.enabled = false;
			}
		}
		else if( fadingInVersionStuff )
		{
			Color thisColor = version.color;
			thisColor.a = Mathf.SmoothStep(0f, 0.99f, ssh.GetPercentage());
			version.color = thisColor;

			Vector2 pixelOffset = version.pixelOffset;
			// The version text rises from pixelOffsetFloat to 30 px while fading in to alpha 0.99.
			pixelOffset.y = Mathf.SmoothStep(pixelOffsetFloat, 30f, ssh.GetPercentage());
			version.pixelOffset = pixelOffset;

			if( ssh.IsDone() )
			{
				Invoke("FadeInCopyrightStuff", 0.2f);

				fadingInVersionStuff = false;
				this.enabled = false;
			}
		}
		else if( fadingInCopyrightStuff )
		{
			Color thisColor = copyright.color;
			thisColor.a = Mathf.SmoothStep(0f, 0.9f, ssh.GetPercentage());
			copyright.color = thisColor;

			Vector2 pixelOffset = copyright.pixelOffset;
			float newPixelOffsetFloat = 30f;
			pixelOffset.y = Mathf.SmoothStep(newPixelOffsetFloat - 6f, newPixelOffsetFloat, ssh.GetPercentage());
			copyright.pixelOffset = pixelOffset;

			if( ssh.IsDone() )
			{
				// This holds the finished screen for 0.9 × 1.4 = 1.26 s before FadeOut.
				Invoke ("FadeOut", TitleLogo.duration * 1.4f);

				fadingInCopyrightStuff = false;
				this.enabled = false;
			}
		}
		else
		{
			// This branch is reached only after FadeOut, when all three flags are cleared. It
			// fades the logo, both texts and the canvas group to zero together.
			GUITexture guiTexture = GetComponent<GUITexture>();

			Color thisColor = guiTexture.color;
			thisColor.a = Mathf.SmoothStep(0.5f, 0f, ssh.GetPercentage());
			guiTexture.color = thisColor;

			if( LanguageManager.Global.currentLanguage == Language.Japanese )
			{
				jpubSubtitleTexture.color = guiTexture.color;
			}

			thisColor = version.color;
			thisColor.a = Mathf.SmoothStep(0.9f, 0f, ssh.GetPercentage());
			version.color = thisColor;

			thisColor = copyright.color;
			thisColor.a = Mathf.SmoothStep(0.9f, 0f, ssh.GetPercentage());
			copyright.color = thisColor;

			canvasGroup.alpha = Mathf.SmoothStep(1f, 0f, ssh.GetPercentage());

			if( ssh.IsDone() )
			{
				GameObject.FindWithTag("TitleLoadingTimer").GetComponent<TitleLoadingTimer>().StartTimer();

				asyncOperation = Application.LoadLevelAsync("Dungeon-Day14");

				// When a root object named IS_FOR_DEV_TESTING exists, the loaded scene stays
				// inactive and nothing here turns activation back on.
				if( GameObject.Find("/IS_FOR_DEV_TESTING") != null )
				{
					asyncOperation.allowSceneActivation = false;
				}
				else
				{
					asyncOperation.allowSceneActivation = true;
				}

				// Android or Wii U with a stored timer duration shows the bar after 1 s. Wii U
				// without one also gets the bar. Android without one, and every other platform,
				// shows the soul rotator after 1.5 s.
				if( GameObject.FindWithTag("IS_ANDROID") || ThisPlatform.IsWiiU )
				{
					if( PlayerPrefs.HasKey("TitleLoadingTimerDuration") )
					{
						Invoke("ShowLoadingBar", 1f );
					}
					else
					{
						if( ThisPlatform.IsWiiU )
						{
							Invoke("ShowLoadingBar", 1f );
						}
						else
						{
							Invoke("ShowSoulRotator", 1.5f);
						}
					}
				}
				else
				{
					Invoke("ShowSoulRotator", 1.5f);
				}

				this.enabled = false;
			}
		}
	}

	public void ShowSoulRotator()
	{
		// The activeSelf guard stops a second call from re-running this. Activation is paused so
		// the rotator stays visible at least 1 s before the new scene can take over.
		if( !soulRotator.activeSelf )
		{
			soulRotator.SetActive(true);

			// The Android loading text is skipped on scenes tagged as Amazon Fire TV.
			if( GameObject.FindWithTag("IS_ANDROID") != null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null )
			{
				androidLoadingText.SetActive(true);
			}

			asyncOperation.allowSceneActivation = false;

			if( GameObject.Find("/IS_FOR_DEV_TESTING") == null )
			{
				Invoke("AllowSceneActivation", 1f);
			}
		}
	}

	public void ShowLoadingBar()
	{
		if( !loadingBar.activeSelf )
		{
			loadingBar.SetActive(true);

			// Same hold as ShowSoulRotator: the bar shows for at least 1 s before activation is
			// allowed.
			asyncOperation.allowSceneActivation = false;

			if( GameObject.Find("/IS_FOR_DEV_TESTING") == null )
			{
				Invoke("AllowSceneActivation", 1f);
			}
		}
	}

	public void AllowSceneActivation()
	{
		asyncOperation.allowSceneActivation = true;
	}
}
