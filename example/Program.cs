// The host's part, and no more: what Unity would do for the game. It sets the screen and the paths, builds the
// objects kept across scenes and each scene's objects (blank placeholders for the art), loads the menu and
// runs the frames, reading commands, one a line, from standard input.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Program {
	/// <summary>The folder of persistentDataPath that the start-screen check expects.</summary>
	public const string PackageFolder = "colorgame";

	private static GameObject locker;

	static void Main(string[] args) {
		Start(args.Length >= 2 ? int.Parse(args[0]) : 960, args.Length >= 2 ? int.Parse(args[1]) : 640);
		string line;
		while (!Application.quitting && (line = System.Console.ReadLine()) != null) {
			Run(line);
		}
		if (Application.quitting) {
			System.Console.WriteLine("quit");
		}
	}

	public static void Start(int width, int height) {
		Screen.width = width;
		Screen.height = height;
		string home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
		Application.persistentDataPath = home + "/.local/share/" + PackageFolder + "/files";
		string dir = System.AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "StreamingAssets"))) {
			dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		}
		Application.streamingAssetsPath = Path.Combine(dir, "StreamingAssets");
		Application.quitting = false;
		if (locker == null) {
			buildKept();
			Engine.SceneBuilder = (level) => {
				System.Console.WriteLine("scene: " + level);
				build(level);
			};
			// The drawing canvas's side of the pen panel's broadcasts.
			Messenger.AddListener<Color>("color", (c) => System.Console.WriteLine("canvas: color " + c));
			Messenger.AddListener("normalColor", () => System.Console.WriteLine("canvas: normalColor"));
		}
		Application.LoadLevel("menu");
		// The lock is lifted once the last scene is gone, so that a loading panel left waiting in it loads nothing.
		frames(1);
		locker.GetComponent<BoxCollider>().enabled = false;
		frames(4);
	}

	private static void frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Step(0.1f);
		}
	}

	private static GameObject find(string name) {
		GameObject g = GameObject.Find(name);
		if (g == null) {
			System.Console.WriteLine("no active object " + name);
		}
		return g;
	}

	private static void pointer(GameObject g, float dx, bool down, bool up) {
		Input.mousePosition = Camera.main.WorldToScreenPoint(g.transform.position) + new Vector3(dx, 0, 0);
		Input.mouseDown = down;
		Input.mouseUp = up;
		Engine.Step(0.1f);
	}

	/// <summary>Runs one command, then a few frames.</summary>
	public static void Run(string line) {
		string[] a = line.Trim().Split(' ');
		GameObject g = a.Length > 1 && (a[0] == "tap" || a[0] == "drag" || a[0] == "show" || a[0] == "item") ? find(a[1]) : null;
		switch (a[0]) {
		case "tap":
		case "drag":
			if (g == null) {
				return;
			}
			float dx = a[0] == "drag" ? float.Parse(a[2]) : 0;
			pointer(g, 0, true, false);
			for (int i = 1; i < 5 && dx != 0; i++) {
				pointer(g, dx * i / 5, false, false);
			}
			pointer(g, dx, false, true);
			break;
		case "key":
			Input.keyDown = (KeyCode)System.Enum.Parse(typeof(KeyCode), a[1]);
			break;
		case "wait":
			frames((int)(float.Parse(a[1]) * 10));
			break;
		case "show":
			if (g != null) {
				show(g);
			}
			break;
		case "prefs":
			System.Console.WriteLine("bgSound=" + PlayerPrefs.GetInt("bgSound", -1) + " effectSound=" + PlayerPrefs.GetInt("effectSound", -1) + " ck_scroll=" + PlayerPrefs.GetFloat("ck_scroll", -1) + " ck_pushCanvas=" + PlayerPrefs.GetString("ck_pushCanvas", ""));
			break;
		case "rest":
			ADControl.getInstance().showRest();
			break;
		case "item":
			if (g != null) {
				Messenger.Broadcast<List<Color>>("itemToScale", new List<Color>(g.GetComponent<ItemColor>().getColor()));
			}
			break;
		case "back":
			Messenger.Broadcast("itemToNormal");
			break;
		case "eraser":
			find("panel_downPen").SendMessage("onEraser", a[1] == "on");
			break;
		case "normal":
			find("panel_downPen").SendMessage("onNormal", a[1] == "on");
			break;
		case "map":
			Application.LoadLevel("home");
			break;
		default:
			System.Console.WriteLine("commands: tap NAME, drag NAME DX, key KEY, wait SECONDS, show NAME, prefs, rest, item NAME, back, eraser on|off, normal on|off, map");
			return;
		}
		frames(5);
	}

	private static string text(object v) {
		if (v is System.Array) {
			List<string> items = new List<string>();
			foreach (object o in (System.Array)v) {
				items.Add(text(o));
			}
			return "[" + string.Join(", ", items) + "]";
		}
		return v == null || (v is Object && !(Object)v) ? "null" : v is Object ? ((Object)v).name : v.ToString();
	}

	private static void show(GameObject g) {
		System.Console.WriteLine(g.name + ": active " + g.activeSelf + ", position " + g.transform.position + ", scale " + g.transform.localScale);
		foreach (Component c in g.GetComponents<Component>()) {
			if (c is Transform) {
				continue;
			}
			List<string> values = new List<string>();
			for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					object v = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 ? ((PropertyInfo)m).GetValue(c) : null;
					if ((m is FieldInfo || m is PropertyInfo) && !(v is System.Delegate)) {
						values.Add(m.Name + "=" + text(v));
					}
				}
			}
			System.Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}
}
