/*
 * Plays background music and one-shot sound effects through a single shared instance that survives
 * scene loads. Awake starts an asynchronous load of a prefab that holds the audio sources, and
 * every playback coroutine waits until those sources exist, or quits if the load failed and the
 * manager was disabled. Clips requested by path are loaded from Resources once and kept in a
 * cache; a second table marks loads in progress so that parallel requests share one load. Repeats
 * of the same clip are throttled by the time of their last play, and that record is cleared on
 * each scene change. Music fades and volume changes go through the BGM source's audio mixer, and
 * volumes are saved to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// The single shared instance. It is set by the first Awake, and any later copy removes itself.
    /// </summary>
    public static AudioManager share;

    /// <summary>
    /// The last value passed to enableBGM, also saved in PlayerPrefs. It is kept even before the
    /// audio sources exist.
    /// </summary>
    public float BGM { get; private set; } // BGMの音量

    public float Sound { get; private set; } // SEの音量

    /// <summary>
    /// The root source of the loaded prefab. The other three sources are its children 0, 1 and 2.
    /// All four stay null until the prefab has finished loading.
    /// </summary>
    AudioSource sound_play_object; // 音再生オブジェクト
    AudioSource BGM_play_object; // 音再生オブジェクト
    AudioSource SE_play_object; // 音再生オブジェクト
    AudioSource SE_Duck_play_Object; // BGMと被る場合の音源オブジェクト

    // Resource.LoadAsyncをキャッシュするためのDictionary
    Dictionary<string, ResourceRequest> cache_request;

    // キャッシュするためのDictionary
    Dictionary<string, AudioClip> cache;

    /// <summary>
    /// Holds, for each clip, the time of its last accepted play in seconds since the current level
    /// loaded; the throttle in playSoundOneShot reads it. It is cleared on scene change because
    /// that clock starts again at zero.
    /// </summary>
    Dictionary<AudioClip, float> AudioRecord = new Dictionary<AudioClip, float>();

    // 初期化
    void Awake()
    {
        // A second manager removes itself before it touches any shared state, so only the first
        // instance loads the prefab and subscribes to scene changes.
        if (share)
        {
            DestroyImmediate(this);
            return;
        }

        share = this;
        DontDestroyOnLoad(this);
        LoadSoundPlayObject();
        cache = new Dictionary<string, AudioClip>();
        cache_request = new Dictionary<string, ResourceRequest>();
        // At this point these calls only store the saved volumes (default 1), because the sources
        // do not exist yet. They are applied again once the prefab has loaded.
        enableBGM(PlayerPrefs.GetFloat("BGM", 1f));
        enableSound(PlayerPrefs.GetFloat("Sound", 1f));
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

		void OnDisable()
		{
        // This also runs when a failed prefab load sets enabled to false. From then on, scene
        // changes no longer clear AudioRecord.
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		}

    void LoadSoundPlayObject()
    {
        StartCoroutine(_LoadSoundPlayObject());
    }

    /// <summary>
    /// Loads the sound prefab at raised priority, waits one frame at a time until the load is done,
    /// then instantiates it under this object and picks out its sources.
    /// </summary>
    IEnumerator _LoadSoundPlayObject()
    {
        yield return null;
        if (sound_play_object == null)
        {
            ResourceRequest request = Resources.LoadAsync("Prefabs/SoundPlayObject",typeof(GameObject));
            request.priority = 10;
            do
            {
                yield return null;
            } while (!request.isDone);

            // The prefab must hold the BGM, SE and ducked SE sources as children 0, 1 and 2, in
            // that order.
            GameObject temp = request.asset ? Instantiate(request.asset, this.transform) as GameObject : null;
            if (temp)
            {
                sound_play_object = temp.GetComponent<AudioSource>();
                BGM_play_object = temp.transform.GetChild(0).GetComponent<AudioSource>();
                SE_play_object = temp.transform.GetChild(1).GetComponent<AudioSource>();
                SE_Duck_play_Object = temp.transform.GetChild(2).GetComponent<AudioSource>();
                enabled = true;
                enableBGM(PlayerPrefs.GetFloat("BGM", 1f));
                enableSound(PlayerPrefs.GetFloat("Sound", 1f));
            }
            else
            {
                sound_play_object = null;
                BGM_play_object = null;
                SE_play_object = null;
                SE_Duck_play_Object = null;
                // Every coroutine that waits for a source loops only while enabled is true, so
                // disabling the manager makes all of them exit instead of waiting forever.
                enabled = false;
            }
        }
    }

    public void stopBGM()
    {
        StartCoroutine(_stopBGM());
    }

    /// <summary>
    /// Waits until the BGM source exists, then blends the mixer fully into the "BGM_FadeOut"
    /// snapshot over half a second. The source keeps playing and only the mixer changes; changeBGM
    /// later brings back "BGM_Normal".
    /// </summary>
    IEnumerator _stopBGM()
    {
        yield return null;
        while (BGM_play_object == null && enabled)
        {
            yield return null;
        }

        if (!enabled)
        {
            yield break;
        }

        AudioMixerGroup mixer_group = BGM_play_object.outputAudioMixerGroup;
        AudioMixerSnapshot snapshot = mixer_group.audioMixer.FindSnapshot("BGM_FadeOut");
        mixer_group.audioMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { snapshot }, new float[] { 1 }, 0.5f);
    }

    // 一発鳴らしたい音を鳴らす
    public void playSoundOneShot(AudioClip clip, float volume = 1f, float pitch = 1f, float interval = 0.01f, bool is_duck = false)
    {
        // A clip played less than interval seconds ago is dropped, and a dropped call does not
        // move its timestamp. Example: with interval 0.01 and a play at 2.000, a call at 2.004
        // gives dif 0.004 and is skipped, while a call at 2.012 plays and records 2.012.
        AudioSource audiosource = SE_play_object;
        if (is_duck)
        {
            audiosource = SE_Duck_play_Object;
        }

        // A missing source or a null clip does nothing. This includes clips whose load failed and
        // were cached as null.
        if (audiosource != null && clip != null)
        {
            if (AudioRecord.ContainsKey(clip))
            {
                float dif = Time.timeSinceLevelLoad - AudioRecord[clip];
                if (dif < interval)
                {
                    return;
                }
                else
                {
                    AudioRecord[clip] = Time.timeSinceLevelLoad;
                }
            }
            else
            {
                AudioRecord.Add(clip, Time.timeSinceLevelLoad);
            }
            audiosource.priority = 50;
            // The pitch is set on the shared source itself, so it applies to every clip that
            // source is playing.
            audiosource.pitch = pitch;
            audiosource.PlayOneShot(clip, volume);
        }
    }

    // 一発鳴らしたい音をクリップ名で鳴らす
    public void playSoundOneShot(string clip_path, float volume = 1f, float pitch = 1f, float interval = 0.01f, bool is_duck = false)
    {
        StartCoroutine(_playSoundOneShot(clip_path, volume, pitch, interval, is_duck));
    }
    // 一発鳴らしたい音をクリップ名で鳴らす
    IEnumerator _playSoundOneShot(string clip_path, float volume, float pitch, float interval, bool is_duck)
    {
        // Both SE sources are assigned together, so this waits until the prefab has loaded, or
        // until the manager is disabled.
        while (SE_play_object == null && SE_Duck_play_Object == null && enabled)
        {
            yield return null;
        }

        if (!enabled)
        {
            yield break;
        }

        AudioSource source = SE_play_object;
        if (is_duck)
        {
            source = SE_Duck_play_Object;
        }

        AudioClip clip = null;
        // 既にキャッシュしてある音
        if (cache.ContainsKey(clip_path))
        {
            clip = cache[clip_path];
        }
        // ロード中だが、キャッシュはしていない音
        else if (cache_request.ContainsKey(clip_path))
        {
            // Another call is already loading this path, so this call waits for that load instead
            // of starting a second one.
            ResourceRequest request = cache_request[clip_path];
            while (!request.isDone)
            {
                yield return null;
            }
            // One more frame lets the coroutine that started the load store the clip in cache
            // before it is read here.
            yield return null;
            clip = cache[clip_path];
            playSoundOneShot(clip, volume, pitch, interval, is_duck);
            yield break;
        }
        // 初めてロードする音
        else
        {
            ResourceRequest request = Resources.LoadAsync<AudioClip>(clip_path);
            // Registering the load here lets parallel calls for the same path take the branch
            // above and wait.
            cache_request.Add(clip_path, request);
            while (!request.isDone)
            {
                yield return null;
            }
            // 読み込みに失敗している場合、キャッシュにnullを入れておく
            if (request.asset != null)
            {
                clip = (AudioClip)request.asset;
            }
            // Because a failed load stays in the cache as null, later calls for this path skip
            // loading and play nothing.
            cache[clip_path] = clip;
            // The request is removed only after the cache entry exists, so a waiting call always
            // finds the clip in cache.
            cache_request.Remove(clip_path);
        }

        playSoundOneShot(clip, volume, pitch, interval, is_duck);
    }

    // 一発鳴らしたい音をクリップ名で鳴らす、存在しなければ別の音を鳴らす
    public void playSoundOneShotTry(string clip_path, string clip_path2, float volume, float pitch, float interval = 0.01f, bool is_duck = false)
    {
        StartCoroutine(_playSoundOneShotTry(clip_path, clip_path2, volume, pitch, interval, is_duck));
    }
    // 一発鳴らしたい音をクリップ名で鳴らす、存在しなければ別の音を鳴らす
    IEnumerator _playSoundOneShotTry(string clip_path, string clip_path2, float volume, float pitch, float interval, bool is_duck)
    {
        // Runs the first load-and-play to completion, which leaves an entry for clip_path in
        // cache. That entry is null when the load failed.
        yield return StartCoroutine(_playSoundOneShot(clip_path, volume, pitch, interval, is_duck));
        // もとがロード出来ていたらそっちを鳴らす
        if (cache[clip_path] != null)
        {
            yield break;
        }
        // 存在しなければ、ディフォルトを鳴らす
        yield return StartCoroutine(_playSoundOneShot(clip_path2, volume, pitch, interval, is_duck));
    }

    // 一発鳴らしたい音をクリップ名で事前ロード
    public void PreLoadClip(string clip_path)
    {
        StartCoroutine(_PreLoadClip(clip_path));
    }
    // 一発鳴らしたい音をクリップ名で事前ロード
    IEnumerator _PreLoadClip(string clip_path)
    {
        // Fills cache without playing anything. Unlike _playSoundOneShot, it does not register the
        // load in cache_request.
        AudioClip clip = null;

        // 既にキャッシュしてある音
        if (cache.ContainsKey(clip_path))
        {
            clip = cache[clip_path];
        }
        // 初めてロードする音
        else
        {
            ResourceRequest request = Resources.LoadAsync<AudioClip>(clip_path);
            while (!request.isDone)
            {
                yield return null;
            }
            // 読み込みに失敗している場合、キャッシュにnullを入れておく
            if (request.asset != null)
            {
                clip = (AudioClip)request.asset;
            }
            cache[clip_path] = clip;
        }
    }

    // BGMのボリュームを変更
    public void enableBGM(float val)
    {
        // Before the prefab has loaded, only the stored value and PlayerPrefs change.
        if (BGM_play_object)
        {
            BGM_play_object.volume = val;
            AudioMixerGroup mixer_group = BGM_play_object.outputAudioMixerGroup;
            mixer_group.audioMixer.SetFloat("BGM_vol", -15f);
        }
        BGM = val;
        PlayerPrefs.SetFloat("BGM", BGM);
    }

    // 効果音のボリュームを変更
    public void enableSound(float val)
    {
        // The effect volume is applied to the root source and to both SE sources.
        if (sound_play_object)
        {
            sound_play_object.volume = val;
        }
        if (SE_play_object)
        {
            SE_play_object.volume = val;
        }
        if (SE_Duck_play_Object)
        {
            SE_Duck_play_Object.volume = val;
        }
        Sound = val;
        PlayerPrefs.SetFloat("Sound", Sound);
    }

    // BGMを切り替えて再度流す
    public void changeBGM(AudioClip clip, bool is_loop)
    {
        StartCoroutine(_changeBGM(clip, is_loop));
    }

    IEnumerator _changeBGM(AudioClip clip, bool is_loop)
    {
        // Waits for the BGM source, or quits if the prefab load failed.
        while (BGM_play_object == null && enabled)
        {
            yield return null;
        }

        if (!enabled)
        {
            yield break;
        }
        yield return null;
        AudioMixerGroup mixer_group = BGM_play_object.outputAudioMixerGroup;
        // A playing track fades through "BGM_FadeOut" for 0.3 s and is stopped after the same
        // wait. The mixer then switches back to "BGM_Normal" within 0.01 s, so the new clip starts
        // at full level.
        if (BGM_play_object.isPlaying)
        {
            var snapshotStopCurrent = mixer_group.audioMixer.FindSnapshot("BGM_FadeOut");
            snapshotStopCurrent.TransitionTo(0.3f);
            yield return new WaitForSeconds(0.3f);
            BGM_play_object.Stop();
        }
        AudioMixerSnapshot snapshot = mixer_group.audioMixer.FindSnapshot("BGM_Normal");
        mixer_group.audioMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { snapshot }, new float[] { 1 }, 0.01f);

        // With a null clip nothing new starts, so the music stays silent after the fade above.
        BGM_play_object.loop = is_loop;
        if (BGM_play_object != null && clip != null)
        {
            BGM_play_object.clip = clip;
            BGM_play_object.priority = 50;
            BGM_play_object.Play();
        }
    }

    /// <summary>
    /// シーン遷移時に発生するイベント
    /// </summary>
    void OnActiveSceneChanged(Scene previous, Scene current)
    {
        // Time.timeSinceLevelLoad restarts in the new scene, so the timestamps from the previous
        // scene are dropped.
        AudioRecord.Clear();
    }

    public void ClearCache()
    {
        // After this, paths that were cached as null are loaded again on their next use. Loads
        // still in progress are not cancelled and add their clips once they finish.
        AudioRecord.Clear();
        cache.Clear();
    }
}
