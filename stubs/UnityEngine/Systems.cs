// Stand-in for the Unity engine (UnityEngine): input, camera and raycasts, settings, the application,
// file loading, asset bundles and audio. Only the members that the game's scripts call.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {

	public enum KeyCode { A, Escape }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

	/// <summary>The host presses a key, or the pointer down or up, for one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;

		public static KeyCode? keyDown;

		public static bool mouseDown;

		public static bool mouseUp;

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}

		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		internal static void clear() {
			keyDown = null;
			mouseDown = mouseUp = false;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 960;

		public static int height = 640;
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine(message);
		}

		public static void LogError(object message) {
			System.Console.WriteLine("Error: " + message);
		}
	}

	public struct Ray {
		public Vector3 origin;

		public Vector3 direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public Color backgroundColor;

		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects) {
					Camera c = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && g.activeInHierarchy && c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		private float unitsPerPixel {
			get { return orthographicSize * 2 / Screen.height; }
		}

		/// <summary>
		/// The ray starts at the camera's own z and points along +z whatever the camera's rotation,
		/// unlike Unity, which starts it on the near clip plane and follows the camera's facing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) {
			Vector3 p = transform.position;
			Ray r = new Ray();
			r.origin = new Vector3(p.x + (pos.x - Screen.width / 2f) * unitsPerPixel, p.y + (pos.y - Screen.height / 2f) * unitsPerPixel, p.z);
			r.direction = new Vector3(0, 0, 1);
			return r;
		}

		public Vector3 WorldToScreenPoint(Vector3 pos) {
			Vector3 p = transform.position;
			return new Vector3((pos.x - p.x) / unitsPerPixel + Screen.width / 2f, (pos.y - p.y) / unitsPerPixel + Screen.height / 2f, pos.z - p.z);
		}
	}

	public class BoxCollider : Behaviour {
		public Vector3 center;

		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class MeshRenderer : Behaviour {
	}

	public static class Physics {
		/// <summary>Each active, enabled box whose x and y hold the ray's, nearest (smallest world z) first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray) {
			List<KeyValuePair<float, Transform>> hits = new List<KeyValuePair<float, Transform>>();
			foreach (GameObject g in Engine.objects) {
				BoxCollider b = g.GetComponent<BoxCollider>();
				if (b == null || !b.enabled || !g.activeInHierarchy) {
					continue;
				}
				Vector3 s = g.transform.lossyScale;
				Vector3 c = g.transform.position + Vector3.Scale(s, b.center);
				if (System.Math.Abs(ray.origin.x - c.x) <= System.Math.Abs(b.size.x * s.x) / 2 && System.Math.Abs(ray.origin.y - c.y) <= System.Math.Abs(b.size.y * s.y) / 2) {
					hits.Add(new KeyValuePair<float, Transform>(c.z, g.transform));
				}
			}
			// Unity gives RaycastAll hits in no set order; this stub sorts them by z.
			hits.Sort((p, q) => p.Key.CompareTo(q.Key));
			return hits.ConvertAll(h => new RaycastHit { transform = h.Value }).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) {
			RaycastHit[] hits = RaycastAll(ray);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		private static T get<T>(string key, T defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) {
			return get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue) {
			return get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue) {
			return get(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	/// <summary>The paths, platform and language are set by the host.</summary>
	public static class Application {
		public static string persistentDataPath = "";

		public static string streamingAssetsPath = "";

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static SystemLanguage systemLanguage = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

		public static string loadedLevelName = "";

		/// <summary>Set by Quit; the host reads it.</summary>
		public static bool quitting;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit() {
			quitting = true;
		}
	}

	/// <summary>Reads the file at once.</summary>
	public class WWW {
		public byte[] bytes;

		public bool isDone = true;

		public WWW(string url) {
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) {
				bytes = File.ReadAllBytes(path);
			} else {
				bytes = new byte[0];
				Debug.LogError("WWW: cannot read " + url);
			}
		}

		public void Dispose() {
			bytes = null;
		}
	}

	public class AssetBundleCreateRequest {
		public AssetBundle assetBundle;
	}

	/// <summary>A zip archive whose entries are the bundle's audio clips.</summary>
	public class AssetBundle : Object {
		private List<Object> assets = new List<Object>();

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) {
			AssetBundleCreateRequest r = new AssetBundleCreateRequest();
			try {
				using (ZipArchive zip = new ZipArchive(new MemoryStream(binary))) {
					r.assetBundle = new AssetBundle();
					foreach (ZipArchiveEntry e in zip.Entries) {
						r.assetBundle.assets.Add(new AudioClip(Path.GetFileNameWithoutExtension(e.Name)));
					}
				}
			} catch (InvalidDataException) {
				Debug.LogError("AssetBundle: the data is not an asset bundle");
			}
			return r;
		}

		public Object[] LoadAllAssets() {
			return assets.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects) {
			assets.Clear();
		}
	}

	public static class Resources {
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which frees assets nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() {
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public bool loop;

		/// <summary>
		/// Stays true after Play until Stop, even for a clip that does not loop, unlike Unity,
		/// where it turns false when the clip ends.
		/// </summary>
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Texture2D : Object {
		private Color[] pixels;

		public Texture2D(int width, int height) {
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() {
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors) {
			pixels = (Color[])colors.Clone();
		}
	}
}
