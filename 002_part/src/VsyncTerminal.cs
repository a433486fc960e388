/*
 * Applies the saved vsync preference when the scene starts, defaulting to on and saving that
 * choice, while a title-screen instance skips this. ToggleVsync flips vSyncCount between 0 and 1,
 * plays a sound, shows floating text and a combat log entry, and saves the new value. A dot shows
 * the state in green or red.
 */
using UnityEngine;

public class VsyncTerminal : MonoBehaviour {
	public bool isForTitleScreen;
	public SpriteRenderer dot;
	public Color greenColor;
	public Color redColor;
	public AudioSource enableSound;
	public AudioSource disableSound;
	public Hero hero;
	
	public void Start() {
		if (isForTitleScreen) {
			return;
		}
		
		if (PlayerPrefs.HasKey("EnableVsync")) {
			// A stored 1 means on; any other stored value turns vsync off.
			if (PlayerPrefs.GetInt("EnableVsync") == 1) {
				// Set vsync
				QualitySettings.vSyncCount = 1;
			}
			else {
				// Disable vsync
				QualitySettings.vSyncCount = 0;
			}
		}
		else {
			// Default to vsync on
			QualitySettings.vSyncCount = 1;
			PlayerPrefs.SetInt("EnableVsync", 1);
			PlayerPrefsManager.SavePlayerPrefs();
		}
		
		if (dot) {
			SetDotColor();
			// The hero is fetched only when a dot is assigned, and ToggleVsync needs it for its
			// sound and messages.
			this.hero = Hero.GetHero();
		}
	}
	
	public void ToggleVsync() {
		if (QualitySettings.vSyncCount == 1) {
			// Disable vsync
			QualitySettings.vSyncCount = 0;
			hero.ui.vm.PlaySoundEffect(this.disableSound);
			FloatingText.CreateFloatingText(this.gameObject.transform.position, LanguageManager.GetString("VSync_VSyncDisabled"), Color.white, FloatingText.HealthReceivedFontSize, hero);
			this.hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("VSync_YouDisabledVerticalSync"), this.hero.ui.combatLog.vsyncTerminalTexture, null, null);
		}
		else {
			// Set vsync
			QualitySettings.vSyncCount = 1;
			hero.ui.vm.PlaySoundEffect(this.enableSound);
			FloatingText.CreateFloatingText(this.gameObject.transform.position, LanguageManager.GetString("VSync_VSyncEnabled"), Color.white, FloatingText.HealthReceivedFontSize, hero);
			this.hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("VSync_YouEnabledVerticalSync"), this.hero.ui.combatLog.vsyncTerminalTexture, null, null);
		}
		SetDotColor();
		// The stored value is vSyncCount itself, 0 or 1 here, matching what Start reads back.
		PlayerPrefs.SetInt("EnableVsync", QualitySettings.vSyncCount);
		PlayerPrefsManager.SavePlayerPrefs();
	}
	
	public void SetDotColor() {
		if (QualitySettings.vSyncCount == 1) {
			this.dot.color = this.greenColor;
		}
		else {
			this.dot.color = this.redColor;
		}
	}
}
