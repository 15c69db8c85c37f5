/*
 * Stand-in for Unity's assets, resources, preferences, scenes, colliders, audio and WWW, not
 * Unity's code. The speaker is the console: playing prints [sound] or [music] with the clip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>A texture the size that a PNG or JPEG header gives (0 x 0 for other data).</summary>
		internal static Texture2D FromImage(byte[] data, string name)
		{
			int w = 0, h = 0;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
			{
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					int length = data[i + 2] << 8 | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3) { h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; break; }
					i += 2 + length;
				}
			}
			return new Texture2D(w, h) { name = name };
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Only the name is used here, so the clip has no samples or length; Unity builds the clip
		/// from the given sample count, channels and frequency.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public int priority = 128;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!clip) return;
			isPlaying = true;
			Console.WriteLine("[music] " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip) Console.WriteLine("[sound] " + clip.name);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int mDoneFrame;
		internal AsyncOperation(int doneFrame) { mDoneFrame = doneFrame; }
		public bool isDone { get { return Engine.frameCount >= mDoneFrame; } }
		public int priority { get; set; }
	}

	public class ResourceRequest : AsyncOperation
	{
		readonly string mPath;
		readonly Type mType;
		internal ResourceRequest(string path, Type type) : base(Engine.frameCount + 1) { mPath = path; mType = type; }
		/// <summary>
		/// Before isDone this gives null; Unity instead stalls to finish the load and returns the
		/// asset.
		/// </summary>
		public Object asset { get { return isDone ? Resources.Load(mPath, mType) : null; } }
	}

	/// <summary>Reads the folder Resources/ beside the program, and the prefabs the player registered.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void ClearCache() { sCache.Clear(); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (type.IsAssignableFrom(typeof(GameObject)) && Engine.Prefabs.TryGetValue(path, out prefab)) return prefab;
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string kind = typeof(Texture).IsAssignableFrom(type) ? "texture" : type == typeof(AudioClip) ? "audio" : type == typeof(TextAsset) ? "text"
				: ext == ".png" || ext == ".jpg" ? "texture" : ext == ".wav" || ext == ".mp3" || ext == ".ogg" ? "audio" : "text";
			Type made = kind == "texture" ? typeof(Texture2D) : kind == "audio" ? typeof(AudioClip) : typeof(TextAsset);
			if (!type.IsAssignableFrom(made)) return null;
			string key = kind + ":" + path;
			Object asset;
			if (sCache.TryGetValue(key, out asset) && asset) return asset;
			if (kind == "texture") asset = Texture2D.FromImage(File.ReadAllBytes(file), path);
			else if (kind == "audio") asset = new AudioClip { name = path };
			else asset = new TextAsset(File.ReadAllText(file)) { name = path };
			return sCache[key] = asset;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(path, type); }
	}

	/// <summary>Kept in one folder, named by the environment variable KANA_DATA_DIR, across runs.</summary>
	public static class PlayerPrefs
	{
		public const string FolderVariable = "KANA_DATA_DIR";
		static Dictionary<string, string> sValues;

		internal static string Folder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable(FolderVariable);
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "kana-pets");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
					sValues = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return sValues;
			}
		}

		internal static void Reload() { sValues = null; }
		/// <summary>
		/// Each change writes the whole file at once; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		static string Get(string key, string prefix)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith(prefix) ? v.Substring(prefix.Length) : null;
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
	}

	public static class Application
	{
		/// <summary>
		/// Here this is the preference folder chosen by KANA_DATA_DIR; Unity derives the path from
		/// the platform, company and product name.
		/// </summary>
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		/// <summary>
		/// Prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	/// <summary>Fetches a file:// or http:// address for real.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient sClient = new HttpClient();
		readonly Task<byte[]> mTask;
		readonly string mUrl;

		public WWW(string url)
		{
			mUrl = url;
			Uri uri = new Uri(url);
			mTask = uri.IsFile ? Task.Run(() => File.ReadAllBytes(uri.LocalPath)) : sClient.GetByteArrayAsync(uri);
		}

		public override bool keepWaiting { get { return !mTask.IsCompleted; } }
		public Texture2D texture { get { return mTask.IsCompletedSuccessfully ? Texture2D.FromImage(mTask.Result, mUrl) : null; } }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Loads run the builder that the player registered under the name, at the next frame.</summary>
	public static class SceneManager
	{
		public static event Action<Scene, Scene> activeSceneChanged;
		internal static void ClearHandlers() { activeSceneChanged = null; }
		internal static void ChangedActive(string previous, string current)
		{
			activeSceneChanged?.Invoke(new Scene { name = previous }, new Scene { name = current });
		}

		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Engine.Queue(name, false, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.Queue(name, false, mode == LoadSceneMode.Additive); }
		public static AsyncOperation UnloadSceneAsync(string name) { return Engine.Queue(name, true, false); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, AudioMixerSnapshot> mSnapshots = new Dictionary<string, AudioMixerSnapshot>();
		public AudioMixerSnapshot current { get; internal set; }

		/// <summary>The player's part: the snapshots a mixer asset holds; the first is the current one.</summary>
		public AudioMixerSnapshot AddSnapshot(string name)
		{
			AudioMixerSnapshot snapshot = mSnapshots[name] = new AudioMixerSnapshot { name = name, audioMixer = this };
			if (current == null) current = snapshot;
			return snapshot;
		}

		public AudioMixerSnapshot FindSnapshot(string name)
		{
			AudioMixerSnapshot s;
			return mSnapshots.TryGetValue(name, out s) ? s : null;
		}

		/// <summary>The snapshot with the most weight becomes the current one.</summary>
		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
		{
			// timeToReach is ignored and the switch is instant; Unity blends the snapshots by
			// weight over that time.
			int best = -1;
			for (int i = 0; i < snapshots.Length; i++)
				if (snapshots[i] != null && (best < 0 || weights[i] > weights[best])) best = i;
			if (best >= 0) current = snapshots[best];
		}

		/// <summary>
		/// Always returns true and drops the value; Unity sets the exposed parameter and returns
		/// false when none has that name.
		/// </summary>
		public bool SetFloat(string name, float value) { return true; }
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }
		/// <summary>
		/// Switches at once; Unity transitions over timeToReach.
		/// </summary>
		public void TransitionTo(float timeToReach) { audioMixer.current = this; }
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; set; }
	}
}
