// Does Unity's part for the game: builds each scene from the real scripts, runs its frames and passes on
// the player's commands, one a line on standard input, printing after each what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine state is static and outlives a host. objects holds the live scene in creation order, and
/// panels is the subset that Show lists under "shown".
/// </summary>
public class Host {

	/// <summary>
	/// Seconds per frame. A power of two keeps the run loop's sum exact, so "run 1" is exactly 64
	/// frames and "run 0.5" is 32.
	/// </summary>
	const float step = 1f / 64;
	/// <summary>
	/// Scene names by build index, handed to Application so that LoadLevel(string) resolves a name
	/// to its index. Level scenes start at index 3.
	/// </summary>
	static readonly string[] scenes = { "menu", "", "", "level_A1", "level_B2", "level_C3", "level_D4", "level_E5" };
	/// <summary>
	/// Indexed by scene index minus 3, so scene 3 uses the first entry and scene 7 the last. gates
	/// and edges use the same index, and a null entry means that scene builds no gate or edge
	/// object.
	/// </summary>
	static readonly Type[] managers = { typeof(level_A1manager), typeof(level_B2manager), typeof(level_c3manager), typeof(level_D4manager), typeof(level_E5manager) };
	static readonly Type[] gates = { null, typeof(level_b), typeof(level_C), typeof(level_D), null };
	static readonly Type[] edges = { null, typeof(restart_B), typeof(restart_C), typeof(restart_D), typeof(restart_E) };
	/// <summary>
	/// Wire gives these to any public field of the same name. The skin carries ten empty custom
	/// styles, so style lookups at indices 0 to 9 find an entry.
	/// </summary>
	static readonly Dictionary<string, object> assets = new Dictionary<string, object> {
		{ "GUISkin", new GUISkin { customStyles = Enumerable.Range(0, 10).Select(i => new GUIStyle()).ToArray() } },
		{ "LevelClear", new Texture2D { name = "LevelClear" } },
		{ "GameOverMenu", new Texture2D { name = "GameOverMenu" } },
	};

	readonly List<GameObject> objects = new List<GameObject>();
	readonly List<GameObject> panels = new List<GameObject>();
	public int scene;

	/// <summary>
	/// Prints the starting scene, then answers each input line until a script calls
	/// Application.Quit or input ends.
	/// </summary>
	static void Main () {
		Host host = new Host();
		Console.WriteLine(host.Show());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(host.Command(line));
	}

	public Host () {
		// Invariant culture makes float.Parse and the numbers in Show use a dot whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.levelNames = scenes;
		// A new host clears quit, but leaves Time.timeScale and PlayerPrefs as they were.
		Application.quit = false;
		Load(0);
	}

	public GameObject Find (string name) {
		return objects.Find(o => o.name == name);
	}

	public string Command (string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Cleared per command, so Show reports only a URL opened by this command.
		Application.openedURL = null;
		try {
			// A missing word throws IndexOutOfRangeException, a bad number throws FormatException,
			// and an unknown name throws ArgumentException. The catch below turns any of these
			// into the reply instead of ending the loop.
			switch (words.Length == 0 ? "" : words[0]) {
			case "run":
				// The bound is re-parsed on each pass. For "run 1.5", t takes 0, 1/64, … 95/64, so
				// 96 frames run.
				for (float t = 0; t < float.Parse(words[1]); t += step)
					Frame();
				break;
			case "click":
				Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
				break;
			case "key":
				// Frame clears keysDown afterwards, so GetKeyDown sees the key for exactly one
				// frame.
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frame();
				break;
			case "enter":
				// The truck's collider is the other party in every trigger. Outside a level there
				// is no truk, and Object throws.
				Object(words[1]).SendMessage("OnTriggerEnter", Object("truk").GetComponent<Collider>());
				Frame();
				break;
			case "exit":
				Object(words[1]).SendMessage("OnTriggerExit", Object("truk").GetComponent<Collider>());
				Frame();
				break;
			case "hit":
				Object("truk").SendMessage("OnCollisionEnter", new Collision(Object(words[1])));
				Frame();
				break;
			case "tap":
				// A GUI.Button whose rectangle holds this point during OnGUI returns true and
				// consumes it. Frame drops an unused tap.
				GUI.click = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Frame();
				break;
			case "wheels":
				// Only the heights change. A single FixedUpdate runs instead of a full frame, so
				// that step's truck forces remain for Show.
				Object("WheelL").transform.position = new Vector3(-1, float.Parse(words[1]), 0);
				Object("WheelR").transform.position = new Vector3(1, float.Parse(words[2]), 0);
				Physics();
				break;
			default:
				return "unknown command: " + line;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			return e.Message;
		}
		return Show();
	}

	GameObject Object (string name) {
		GameObject o = Find(name);
		if (o == null)
			throw new ArgumentException("no object " + name + " in this scene");
		return o;
	}

	// A UI button: the scene's script that has this public method.
	void Click (string name, int number) {
		// Searches every object, hidden panels and disabled scripts included, in creation order.
		// DeclaredOnly keeps inherited methods such as StepCoroutines from counting as buttons.
		foreach (GameObject o in objects)
			foreach (Component script in o.components) {
				MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { number });
					// This frame lets a LoadLevel asked for by the button take effect at its end.
					Frame();
					return;
				}
			}
		throw new ArgumentException("no button " + name + " in this scene");
	}

	void Load (int index) {
		objects.Clear();
		panels.Clear();
		GUI.drawn.Clear();
		scene = Application.loadedLevel = index;
		// Reset so that the request which led here does not reload again.
		Application.requestedLevel = -1;
		if (index == 0)
			Menu();
		else
			Level(index - 3);
		// Every field is wired before any Awake, so scripts see their references from the start.
		// All Awakes run before any Start, and hidden panels get neither.
		foreach (GameObject o in objects)
			foreach (Component script in o.components)
				Wire(script);
		Send("Awake");
		Send("Start");
	}

	void Frame () {
		// A timeScale of 0 gives a zero deltaTime, which holds WaitForSeconds and deltaTime-based
		// timers still.
		Time.deltaTime = step * Time.timeScale;
		GUI.drawn.Clear();
		// A request made before the frame skips it entirely. A request made inside the frame skips
		// the later messages, and the scene changes only at the end.
		if (Application.requestedLevel < 0)
			Physics();
		foreach (string message in new[] { "Update", "StepCoroutines", "OnGUI" })
			if (Application.requestedLevel < 0)
				Send(message);
		GUI.click = null;
		Input.keysDown.Clear();
		if (Application.requestedLevel >= 0)
			Load(Application.requestedLevel);
	}

	void Physics () {
		// Cleared before FixedUpdate, so the listed forces come from this step alone. The menu has
		// no truck.
		GameObject truk = Find("truk");
		if (truk != null) {
			truk.GetComponent<Rigidbody>().forces.Clear();
			truk.GetComponent<Rigidbody>().points.Clear();
		}
		Send("FixedUpdate");
	}

	void Send (string message) {
		foreach (GameObject o in objects)
			if (o.activeSelf)
				o.SendMessage(message);
	}

	/// <summary>
	/// Components follow the Transform in the given order. GetComponent returns the first match, so
	/// that order decides which script answers.
	/// </summary>
	GameObject Make (string name, params Type[] scripts) {
		GameObject o = new GameObject(name);
		foreach (Type script in scripts)
			o.AddComponent(script);
		objects.Add(o);
		return o;
	}

	void Panel (string name, bool shown) {
		GameObject o = Make(name);
		o.SetActive(shown);
		panels.Add(o);
	}

	void Menu () {
		Make("menu", typeof(s1_manager), typeof(icons_scripts));
		Panel("main_panel", false);
		Panel("level_panel", false);
		Panel("load_panel", true);
		Panel("quit_panel", false);
	}

	void Level (int level) {
		Panel("p_button", true);
		Panel("pause_panel", false);
		Panel("fail_panel", false);
		Panel("lvl_complete", false);
		Make("timefield", typeof(Text));
		// A height of 0.6 lies within 0 to radius plus suspension (0.8), so the wheel starts
		// grounded.
		Make("WheelL", typeof(WheelCollider)).transform.position = new Vector3(-1, 0.6f, 0);
		Make("WheelR", typeof(WheelCollider)).transform.position = new Vector3(1, 0.6f, 0);
		GameObject truk = Make("truk", typeof(CarControllerV2), typeof(Collider), typeof(Rigidbody), typeof(AntiRollBar), typeof(teraindetector));
		truk.tag = "Player";
		// These values survive Wire because no object or asset carries the names dashBoard,
		// lvl_fail or target.
		truk.GetComponent<CarControllerV2>().dashBoard = true;
		truk.GetComponent<teraindetector>().lvl_fail = Find("fail_panel");
		string[] spawns = { "posone", "postwo", "posthree" };
		// A spawn exists only if the manager type has a public field of that name. The spawns sit
		// at z 100, 200 and 300.
		for (int i = 0; i < spawns.Length; i++)
			if (managers[level].GetField(spawns[i]) != null)
				Make(spawns[i]).transform.position = new Vector3(0, 0, 100 * (i + 1));
		Make("manager", managers[level]);
		Make("finish", typeof(Collider), typeof(levelcomplete));
		Make("terrain", typeof(Collider)).tag = "Terrain";
		Make("camera", typeof(CamManager), typeof(SmoothFollow), typeof(MouseOrbit)).GetComponent<CamManager>().target = truk;
		if (gates[level] != null)
			Make("gate", typeof(Collider), gates[level]);
		if (edges[level] != null)
			Make("edge", typeof(Collider), edges[level]);
	}

	// Fills a script's public fields as the scene would: with the object, component or asset of that name.
	void Wire (Component script) {
		// Public fields, inherited ones included. An object of the same name fills a GameObject
		// field, or a component-typed field with that object's component of the field type (null
		// if it has none). Otherwise an asset of the same name is used, and a field with no match
		// is left unchanged.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			GameObject o = Find(field.Name);
			if (o != null && field.FieldType == typeof(GameObject))
				field.SetValue(script, o);
			else if (o != null && field.FieldType.IsSubclassOf(typeof(Component)))
				field.SetValue(script, o.GetComponent(field.FieldType));
			else if (assets.ContainsKey(field.Name))
				field.SetValue(script, assets[field.Name]);
		}
	}

	string Show () {
		StringBuilder s = new StringBuilder();
		// For example, "scene level_A1 (3)  timeScale 1  levelvalue 0". A pref that was never set
		// reads 0.
		s.AppendFormat("scene {0} ({1})  timeScale {2}  levelvalue {3}\n", scenes[scene], scene, Time.timeScale, PlayerPrefs.GetInt("levelvalue"));
		s.AppendLine("shown: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
		GameObject truk = Find("truk");
		if (truk != null) {
			s.AppendLine("timefield " + Find("timefield").GetComponent<Text>().text);
			s.AppendFormat("truck at {0}  dashBoard {1}\n", truk.transform.position, truk.GetComponent<CarControllerV2>().dashBoard ? "on" : "off");
			SmoothFollow follow = Find("camera").GetComponent<SmoothFollow>();
			MouseOrbit orbit = Find("camera").GetComponent<MouseOrbit>();
			// SmoothFollow is checked first, so with both scripts on, only it is reported.
			if (follow.enabled)
				s.AppendFormat("camera SmoothFollow  distance {0}  height {1}\n", follow.distance, follow.height);
			else if (orbit.enabled)
				s.AppendFormat("camera MouseOrbit  distance {0}\n", orbit.distance);
			else
				s.AppendLine("camera: neither script on");
			Rigidbody body = truk.GetComponent<Rigidbody>();
			// forces and points are appended in pairs, so one index gives a force and its point.
			for (int i = 0; i < body.forces.Count; i++)
				s.AppendFormat("anti-roll force {0} at {1}\n", body.forces[i], body.points[i]);
		}
		foreach (string drawn in GUI.drawn)
			s.AppendLine("drew " + drawn);
		if (Application.openedURL != null)
			s.AppendLine("opened " + Application.openedURL);
		if (Application.quit)
			s.AppendLine("the game quits");
		return s.ToString().TrimEnd();
	}
}
