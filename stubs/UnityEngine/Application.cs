// Stand-in for the Unity engine (UnityEngine): the application, stored settings, file reads
// through WWW and sound, each reported on standard output where a player would see or hear it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }
		/// <summary>The shipped level files, beside the program.</summary>
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>Where saved progress goes; the host picks the folder.</summary>
		public static string persistentDataPath = ".";

		/// <summary>Switches scene at the end of the frame.</summary>
		public static void LoadLevel(string sceneName) { Engine.RequestScene(sceneName); }
		public static void Quit()
		{
			Console.WriteLine("[{0:0.00}s] quit", Time.time);
			Engine.QuitRequested = true;
		}
		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("[{0:0.00}s] open {1}", Time.time, url); }
	}

	/// <summary>
	/// Settings kept as "key=value" lines in PlayerPrefs.txt in persistentDataPath: read at launch,
	/// written when a value is set. A missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		public static int GetInt(string key) { return prefs.ContainsKey(key) ? prefs[key] : 0; }
		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in prefs)
				lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Read()
		{
			prefs.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int split = line.LastIndexOf('=');
				prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
			}
		}
	}

	/// <summary>Reads a local path or file:// address; a missing file gives empty text.</summary>
	public class WWW
	{
		public string text;
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			text = File.Exists(path) ? File.ReadAllText(path) : "";
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[{0:0.00}s] music {1} plays", Time.time, clip.name);
		}
		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("[{0:0.00}s] music {1} stops", Time.time, clip.name);
		}
		public void PlayOneShot(AudioClip sound) { Console.WriteLine("[{0:0.00}s] sound {1}", Time.time, sound.name); }
	}
}
