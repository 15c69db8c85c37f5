/*
 * Drives the audio manager through a Session and checks what it prints, such as "[music] name
 * (loop)" and "[sound] name", along with mixer snapshots, saved preferences and AudioSource
 * volumes. Mixer reaches the snapshot through the BGM source's output group, so each check reads
 * the state left by the wait before it. Within each method, later steps depend on what earlier
 * steps leave behind, such as a clip cached by a first load or emptied by ClearCache. Reordering
 * them changes what is expected.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

// Music, effects and their cache, volumes, and SystemPlaySound's triggers.
public class AudioTests
{
	/// <summary>
	/// Follows the BGM child of the cloned sound prefab under AudioManager. The path resolves only
	/// once that clone exists.
	/// </summary>
	static AudioMixer Mixer(Session s)
	{
		return s.Find("AudioManager/SoundPlayObject(Clone)/BGM").GetComponent<AudioSource>().outputAudioMixerGroup.audioMixer;
	}

	[Fact]
	public void OutsideMusicPlaysFromTheStartAndAGameFadesItIntoItsOwn()
	{
		using Session s = new Session(settle: false);
		// Regex.Matches with Assert.Single requires the outside music to start exactly once in the
		// first half second, not merely to appear. The parentheses are escaped because they are
		// regex metacharacters.
		Assert.Single(Regex.Matches(s.Run("wait 0.5"), @"\[music\] OutsideBGM \(loop\)"));
		s.NewPlayer().Run("click UI/Bottom/Game", "click UI/SelectGame/Word/Columns/a", "click UI/SelectGame/Game1", "click UI/SelectGame/Level/Confirm");
		// For 0.1 seconds after Confirm no new music starts and the fade-out snapshot is current.
		// By 0.5 seconds in total, the game music loops under the normal snapshot.
		Assert.DoesNotContain("[music]", s.Run("wait 0.1"));
		Assert.Equal("BGM_FadeOut", Mixer(s).current.name);
		Assert.Contains("[music] GameBGM (loop)", s.Run("wait 0.4"));
		Assert.Equal("BGM_Normal", Mixer(s).current.name);
		// stopBGM returns the mixer to the fade-out snapshot within 0.05 seconds.
		AudioManager.share.stopBGM();
		s.Run("wait 0.05");
		Assert.Equal("BGM_FadeOut", Mixer(s).current.name);
	}

	[Fact]
	public void EffectsAreLoadedOnceThrottledAndFallBack()
	{
		using Session s = new Session();
		AudioManager audio = AudioManager.share;
		AudioClip clip = Resources.Load<AudioClip>("Sounds/btn_click2");
		// Two plays of one clip in the same frame print a single line.
		audio.playSoundOneShot(clip);
		audio.playSoundOneShot(clip);
		Assert.Single(Regex.Matches(s.Run(), "btn_click2"));

		// A play by resource path loads first: nothing prints in the same frame, and the sound
		// comes after a 0.05 second wait.
		audio.playSoundOneShot("Sounds/pronounce/word/ka");
		Assert.Equal("", s.Run());
		Assert.Contains("[sound] Sounds/pronounce/word/ka", s.Run("wait 0.05"));
		// The second play of the path prints at once because the first load cached the clip.
		audio.playSoundOneShot("Sounds/pronounce/word/ka");
		Assert.Contains("word/ka", s.Run());

		// PreLoadClip fills the cache ahead of a play. ClearCache empties it, so the next play of
		// ki prints nothing in that frame.
		audio.PreLoadClip("Sounds/pronounce/word/ki");
		s.Run("wait 0.05");
		audio.playSoundOneShot("Sounds/pronounce/word/ki");
		Assert.Contains("word/ki", s.Run());
		audio.ClearCache();
		audio.playSoundOneShot("Sounds/pronounce/word/ki");
		Assert.Equal("", s.Run());

		// When the first path does not load, the second path is played instead.
		audio.playSoundOneShotTry("Sounds/none", "Sounds/pronounce/word/ku", 1f, 1f);
		Assert.Contains("[sound] Sounds/pronounce/word/ku", s.Run("wait 0.1"));
		// A play issued before its preload has finished still prints once the wait lets the load
		// complete.
		audio.PreLoadClip("Sounds/pronounce/word/ke");
		audio.playSoundOneShot("Sounds/pronounce/word/ke");
		Assert.Contains("word/ke", s.Run("wait 0.05"));

		// With no sound prefab registered, the manager turns itself off and its plays end.
		Engine.Reset();
		audio = new GameObject("Audio").AddComponent<AudioManager>();
		audio.playSoundOneShot("Sounds/pronounce/word/ko");
		Assert.Equal("", s.Run("wait 0.05"));
		Assert.False(audio.enabled);
	}

	[Fact]
	public void VolumesAreSetAndSaved()
	{
		using Session s = new Session();
		AudioManager.share.enableBGM(0.25f);
		AudioManager.share.enableSound(0.5f);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("BGM"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sound"));
		Assert.Equal(0.25f, s.Find("AudioManager/SoundPlayObject(Clone)/BGM").GetComponent<AudioSource>().volume);
		Assert.Equal(0.5f, s.Find("AudioManager/SoundPlayObject(Clone)/SE_Duck").GetComponent<AudioSource>().volume);
		s.Restart();
		Assert.Equal(0.5f, s.Find("AudioManager/SoundPlayObject(Clone)/SE").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void SystemPlaySoundPlaysOnTheEventItIsSetTo()
	{
		using Session s = new Session();
		GameObject go = new GameObject("Bell");
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIEventTrigger>();
		SystemPlaySound sound = go.AddComponent<SystemPlaySound>();
		// AudioClip.Create makes a one-sample, one-channel clip named ding, so output lines can be
		// matched by that name.
		sound.audioClip = AudioClip.Create("ding", 1, 1, 1, false);
		sound.trigger = SystemPlaySound.Trigger.OnMouseOver;
		Assert.Contains("[sound] ding", s.Run("hover Bell"));
		// With OnMouseOver set, a later hover, an unhover and a click all stay silent after the
		// first hover's sound.
		Assert.DoesNotContain("ding", s.Run("wait 0.05", "hover Bell", "unhover Bell", "click Bell", "wait 0.05"));
		// Switching the trigger to OnDisable makes deactivating the object play the clip.
		sound.trigger = SystemPlaySound.Trigger.OnDisable;
		go.SetActive(false);
		Assert.Contains("[sound] ding", s.Run("wait 0.05"));
		// With OnRelease set, the clip plays across the press and release.
		sound.trigger = SystemPlaySound.Trigger.OnRelease;
		go.SetActive(true);
		Assert.Contains("[sound] ding", s.Run("press Bell", "wait 0.05", "release Bell"));
	}
}
