// Stand-in for the Unity engine's runtime (not the engine itself): time, input, screen, camera, saved
// preferences, the application and web requests, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		// The frame's time times timeScale
		public static float deltaTime { get; internal set; }
		// Scaled time since the scene was built
		public static float time { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// This frame's touches and keys, as the host gives them
	public static class Input
	{
		internal static KeyCode[] keys = new KeyCode[0];
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(keys, key) >= 0;
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// A portrait phone screen
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	// The main camera: orthographic, centred on the origin, as wide as the screen's aspect makes it
	public class Camera
	{
		public static readonly Camera main = new Camera();
		public float orthographicSize = 5;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = 2 * orthographicSize;
			return new Vector3((position.x - 0.5f) * height * Screen.width / Screen.height, (position.y - 0.5f) * height, position.z);
		}
	}

	// Kept in a file outside the checkout, so values survive a restart
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.json");

		// The file the values are kept in; the host may point it at another
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		private static Dictionary<string, string> Values
		{
			get { return values ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Values));
		}
	}

	public enum SystemLanguage
	{
		English,
		Portuguese,
		Spanish
	}

	public static class Application
	{
		// The machine's language; the host may set another
		public static SystemLanguage systemLanguage { get; set; } = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"pt" => SystemLanguage.Portuguese,
			"es" => SystemLanguage.Spanish,
			_ => SystemLanguage.English
		};

		// There is no browser: the URL is printed
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		// Saves the preferences, as the engine does on quitting, and ends the host's run
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// A real HTTP GET, started at once
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task request;
		public string text { get; private set; }
		// null on success; set on a refused connection or a non-success status
		public string error { get; private set; }

		public WWW(string url)
		{
			request = Get(url);
		}

		private async Task Get(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (HttpRequestException e)
			{
				error = e.Message;
			}
		}

		internal void Wait()
		{
			request.Wait();
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}
	}
}
