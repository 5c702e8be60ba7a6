// Stand-in for the Unity engine, which can't run here: input, time, player prefs, the application, the web, the
// cameras and the plain values that the game's scripts call. The fields marked "host side" are set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Transform transform; }

	public enum KeyCode
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		Delete, Backspace, Escape, LeftArrow, RightArrow
	}

	public enum RuntimePlatform { Android, LinuxPlayer, WindowsPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum TouchScreenKeyboardType { Default }

	public static class Time
	{
		public static int frameCount;
		/// <summary>
		/// deltaTime is fixed at 1/60 here, so time is frameCount / 60 and 60 frames make a second;
		/// in Unity both follow the real frame times.
		/// </summary>
		public static float deltaTime = 1 / 60f;
		public static float time => frameCount * deltaTime;
	}

	public static class Input
	{
		/// <summary>Host side: what the player holds in this frame, and what was held in the frame before.</summary>
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		public static bool mouse, mouseBefore;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseBefore;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && mouseBefore;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 here, where Unity reports the device's screen.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float) (generator.Next() / (double) (int.MaxValue - 1));
	}

	public static class Mathf
	{
		public static float Floor(float f) => (float) Math.Floor(f);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept in a text file, key=value a line, so that the values last between runs.</summary>
	public static class PlayerPrefs
	{
		/// <summary>Host side: the file.</summary>
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Values()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('=', 2)))
					values[line[0]] = line[1];
			return values;
		}
		static void Set(string key, string value)
		{
			Dictionary<string, string> values = Values();
			values[key] = value;
			File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
		}
		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key) => int.TryParse(Values().GetValueOrDefault(key), out int value) ? value : 0;
		public static string GetString(string key) => Values().GetValueOrDefault(key, "");
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);
	}

	public static class Application
	{
		/// <summary>Host side: the device.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>"main" and "ranking" are scenes that this code doesn't hold: the running scene is unloaded at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			Engine.levelToLoad = name;
		}
		/// <summary>
		/// This only logs, while Unity opens the address.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public class TouchScreenKeyboard
	{
		public string text;
		/// <summary>Host side: the keyboard last opened, whose text the player types.</summary>
		public static TouchScreenKeyboard opened;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			opened = Application.platform == RuntimePlatform.Android ? new TouchScreenKeyboard { text = text } : null;
			return opened;
		}
	}

	/// <summary>A real HTTP GET, done as it is made.</summary>
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text = "", error;
		public bool isDone = true;
		byte[] bytes;

		public WWW(string url)
		{
			try
			{
				// Unity's WWW downloads in the background; here the constructor blocks until the
				// request ends, and isDone is true from the start, so a coroutine waiting on it
				// goes on in the next frame.
				HttpResponseMessage response = client.GetAsync(url).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (response.IsSuccessStatusCode)
					text = Encoding.UTF8.GetString(bytes);
				else
					error = response.StatusCode.ToString();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
		public void LoadImageIntoTexture(Texture2D texture) { texture.data = bytes; }
	}

	public class Texture2D : Object
	{
		public byte[] data;
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public class AudioClip : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class TextMesh : Component { public string text = ""; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// This only logs the clip's name, while Unity plays it.
		/// </summary>
		public void Play() => Debug.Log("sound " + clip.name);
	}

	/// <summary>An orthographic camera.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public Ray ScreenPointToRay(Vector3 point)
		{
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			return new Ray(transform.position + new Vector3((point.x / Screen.width - 0.5f) * width, (point.y / Screen.height - 0.5f) * height, 0), new Vector3(0, 0, 1));
		}
	}

	public class BoxCollider : Component { public Vector2 size = new Vector2(1, 1); }

	public static class Physics
	{
		/// <summary>Hits the nearest active box that holds the ray's point, within distance along it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit
			{
				transform = Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<BoxCollider>())
					.Where(b => Math.Abs(b.transform.position.x - ray.origin.x) <= b.size.x / 2 && Math.Abs(b.transform.position.y - ray.origin.y) <= b.size.y / 2
						&& b.transform.position.z - ray.origin.z <= distance)
					.OrderBy(b => b.transform.position.z).Select(b => b.transform).FirstOrDefault()
			};
			return hit.transform != null;
		}
	}
}
