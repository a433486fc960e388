/*
 * Keeps music and sound effect volumes in step with two player-set levels that are saved in
 * PlayerPrefs and reachable through the static Global instance. Music sources are registered the
 * first time PlayMusic plays them, and their starting volume goes into a parallel list, so a later
 * level change rescales from that base instead of compounding. Sound effect volume is set on every
 * play from sfxLevel times a per-clip factor, and coin-hit and gib-landing clips are capped at
 * five through counters that Update lowers by one every 0.1 seconds. Voice clips queued with
 * AddVoiceClipToQueue are played one per frame in LateUpdate. The Raise and Lower methods clamp
 * the level, reapply volumes and save both levels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VolumeManager : MonoBehaviour {
	/********
	 * MAIN *
	 *******/
	public static VolumeManager Global;
	
	/// <summary>
	/// The Raise and Lower methods keep both levels in 0..10, and each step is 10% of volume, so a
	/// level of 6 scales by 0.6.
	/// </summary>
	public int musicLevel;
	public int sfxLevel;
	public MyUI ui;

	public List <AudioSource> musicAudioSources = new List<AudioSource>();
	public List <AudioSource> soundEffectAudioSources = new List<AudioSource>();
	/// <summary>
	/// Indexed in step with musicAudioSources; PlayMusic appends to both lists together, so entry i
	/// holds the volume source i had before any scaling.
	/// </summary>
	public List <float> origMusicVolumes = new List<float>();
	public List <float> origSoundEffectVolumes = new List<float>();
		
	public AudioClip clip_shrineStoneHeartbeat;
	public AudioClip clip_crit;
	public AudioClip clip_coinHitBlock;
	public AudioClip clip_corkLanding;
	public AudioClip clip_elevatorFootstep;
	public AudioClip clip_gibLand;
	public AudioClip clip_iceWandBoltSpawn;
	public AudioClip clip_rocketLauncherExplosion;
	public AudioClip clip_heroFootstep2;
	public AudioClip clip_pinwheelAboutFace;
	public AudioClip clip_pinwheelHit;
	public AudioClip clip_shieldUp;
	public AudioClip clip_shieldDown;
	public AudioClip clip_weaponWheelSlotSelect;
	public AudioClip clip_zaerieBounce;
	public AudioClip clip_zaerieBuzz;
	public AudioClip clip_bloatJump;
	public AudioClip clip_bloatTap;
	
	/// <summary>
	/// Count of recent coin-hit plays; PlaySoundEffect refuses the clip once this reaches 5.
	/// </summary>
	public int coinHitSoundsPlaying = 0;
	public int gibLandingSoundsPlaying = 0;
	public float nextDecreaseTime;

	/********
	 * INIT *
	 *******/
	void Awake() {
		Global = this;
	}
	
	public void Update() {
		// Every 0.1 seconds each counter drops by one, so after a burst of five plays one new play
		// is allowed roughly every tenth of a second.
		if (Time.time >= nextDecreaseTime) {
			nextDecreaseTime = Time.time + 0.1f;
			
			if (coinHitSoundsPlaying > 0) {
				coinHitSoundsPlaying --;
			}

			if (gibLandingSoundsPlaying > 0) {
				gibLandingSoundsPlaying --;
			}
		}
	}

	[Header("Voice Speech")]
	public List <AudioClip> voiceClipsToPlay;
	public AudioSource voiceAudioSource;
	public void LateUpdate() {
		// Only one clip starts per frame, oldest first; a new clip replaces whatever the voice
		// source was still playing.
		if (voiceClipsToPlay.Count > 0) {
			voiceAudioSource.clip = voiceClipsToPlay[0];
			voiceClipsToPlay.RemoveAt(0);
			this.PlaySoundEffect(voiceAudioSource);
		}
	}
	
	public void Start() {
		// Voice ignores AudioListener.volume, so only the value PlaySoundEffect sets controls it.
		voiceAudioSource.ignoreListenerVolume = true;
		
		// Defaults used when no saved key exists.
		musicLevel = 6;
		sfxLevel = 10;
		if (PlayerPrefs.HasKey("MusicVolumeLevel")) {
			musicLevel = PlayerPrefs.GetInt("MusicVolumeLevel");
		}
		if (PlayerPrefs.HasKey("SfxVolumeLevel")) {
			sfxLevel = PlayerPrefs.GetInt("SfxVolumeLevel");
		}
	}
	
	public void AddVoiceClipToQueue(AudioClip newClip) {
		this.voiceClipsToPlay.Add(newClip);
	}
	
	public void UpdateMusicAudioSourceVolumes() {
		float percent = (float)musicLevel*0.10f;

		foreach(AudioSource aSource in musicAudioSources) {
			if (aSource != null) {
				// IndexOf finds the first match, which lines up with origMusicVolumes because
				// PlayMusic never adds a source twice; destroyed sources compare equal to null and
				// are skipped.
				int sourceIndex = musicAudioSources.IndexOf(aSource);
				aSource.volume = origMusicVolumes[sourceIndex]*percent;
			}
		}
	}
	
	public void UpdateSoundEffectAudioSourceVolumes() {
		float percent = (float)sfxLevel*0.10f;
		LevelCreator creator = LevelCreator.GetLevelCreator();
		// Sound effect sources are found as AudioSourceHelper components under the level creator,
		// and each is reset from its own origVolume, e.g. origVolume 0.8 at level 5 gives 0.4.
		AudioSourceHelper[] sourceHelperComponents = creator.gameObject.GetComponentsInChildren<AudioSourceHelper>();
		foreach (Component c in sourceHelperComponents) {
			AudioSourceHelper helper = (AudioSourceHelper)c.gameObject.GetComponent<AudioSourceHelper>();
			if (helper.type == AudioSourceType.SoundEffect) {
				helper.source.volume = helper.origVolume * percent;
			}
		}
	}
	
	public void PlayMusic(AudioSource aSource) {
		// Scaling happens only on first registration; later calls just play, since
		// UpdateMusicAudioSourceVolumes keeps registered volumes current.
		if (!musicAudioSources.Contains(aSource)) {
			musicAudioSources.Add(aSource);
			origMusicVolumes.Add(aSource.volume);
			aSource.volume *= (float)musicLevel * 0.1f;
		}
	
		aSource.Play();
	}
	
	/// <summary>
	/// Frees a coin-hit slot from outside, in addition to the timed decay in Update.
	/// </summary>
	public void DecreaseCoinHitSoundsPlaying() {
		coinHitSoundsPlaying --;
	}
	
	public void DecreaseGibLandingSoundsPlaying() {
		gibLandingSoundsPlaying --;
	}
	
	public void PlaySoundEffect(AudioSource aSource) {
		if (aSource.gameObject.activeSelf) {
			float sourcePercent = 0;
			bool canPlay = true;
			// Per-clip factor chosen by comparing the assigned clip against the configured clips;
			// e.g. crit at sfxLevel 10 plays at 0.5.
			if (aSource.clip == clip_crit) {
				sourcePercent = 0.5f;
			}
			else if (aSource.clip == clip_corkLanding) {
				sourcePercent = 0.8f;
			}		
			else if (aSource.clip == clip_coinHitBlock) {
				// At five recent plays the clip is dropped and the counter left unchanged.
				if (coinHitSoundsPlaying < 5) {
					sourcePercent = 0.15f;
					coinHitSoundsPlaying ++;
				}
				else {
					canPlay = false;
				}
			}
			else if (aSource.clip == clip_elevatorFootstep) {
				sourcePercent = 0.33f;
			}
			else if (aSource.clip == clip_gibLand) {
				if (gibLandingSoundsPlaying < 5) {
					sourcePercent = 0.4f;
					gibLandingSoundsPlaying ++;
				}
				else {
					canPlay = false;
				}
			}
			else if (aSource.clip == clip_heroFootstep2) {
				sourcePercent = 0.5f;
			}
			else if (aSource.clip == clip_iceWandBoltSpawn) {
				sourcePercent = 0.3f;
			}
			else if (aSource.clip == clip_pinwheelAboutFace) {
				sourcePercent = 0.8f;
			}
			else if (aSource.clip == clip_pinwheelHit) {
				sourcePercent = 0.8f;
			}
			else if (aSource.clip == clip_rocketLauncherExplosion) {
				sourcePercent = 0.65f;
			}
			else if (aSource.clip == clip_shieldDown) {
				sourcePercent = 0.25f;
			}
			else if (aSource.clip == clip_shieldUp) {
				sourcePercent = 0.25f;
			}
			else if (aSource.clip == clip_weaponWheelSlotSelect) {
				sourcePercent = 0.5f;
			}
			else if (aSource.clip == clip_zaerieBounce) {
				sourcePercent = 0.25f;
			}
			else if (aSource.clip == clip_zaerieBuzz) {
				sourcePercent = 0.3f;
			}
			else if (aSource.clip == clip_bloatJump) {
				sourcePercent = 0.5f;
			}
			else if (aSource.clip == clip_bloatTap) {
				sourcePercent = 0.66f;
			}
			else if (aSource.clip == clip_shrineStoneHeartbeat) {
				sourcePercent = 0.50f;
			}
			else {
				// Clips not listed play at the full sfx level.
				sourcePercent = 1;
			}
		
			if (canPlay) {
				if (aSource.gameObject.activeInHierarchy) {
					// The volume is absolute and overwrites the source's own setting; e.g. gib
					// landing at sfxLevel 8 gives 0.8 * 0.4 = 0.32.
					aSource.volume = (float)sfxLevel*0.10f * sourcePercent;
					aSource.Play();
				}
			}
		}
	}
	
	public void RaiseMusicLevel() {
		musicLevel ++;
		if (musicLevel > 10) {
			musicLevel = 10;
		}
		
		this.UpdateMusicAudioSourceVolumes();
		this.SavePrefs();
	}

	public void LowerMusicLevel() {
		musicLevel --;
		if (musicLevel < 0) {
			musicLevel = 0;
		}

		this.UpdateMusicAudioSourceVolumes();
		this.SavePrefs();
	}
	
	public void RaiseSfxLevel() {
		sfxLevel ++;
		if (sfxLevel > 10) {
			sfxLevel = 10;
		}
		
		this.UpdateSoundEffectAudioSourceVolumes();
		this.SavePrefs();
		// Plays a sample sound at the new level so the player hears the change.
		ui.vm.PlaySoundEffect(ui.hero.keyPickupSound);
	}

	public void LowerSfxLevel() {
		sfxLevel --;
		if (sfxLevel < 0) {
			sfxLevel = 0;
		}

		this.UpdateSoundEffectAudioSourceVolumes();
		this.SavePrefs();
		ui.vm.PlaySoundEffect(ui.hero.keyPickupSound);
	}
	
	public void SavePrefs() {
		PlayerPrefs.SetInt("MusicVolumeLevel", this.musicLevel);
		PlayerPrefs.SetInt("SfxVolumeLevel", this.sfxLevel);
		// Both keys are written first, then persisted through PlayerPrefsManager.
		PlayerPrefsManager.SavePlayerPrefs();
	}
}
