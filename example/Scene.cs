using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using EVP;

/// <summary>
/// Does the engine's part for one scene of a new run: makes the scene's objects and wires them to
/// its script, sets the saved prefs and static flags given as key=value, calls Start, then plays
/// one frame per event.
/// </summary>
public class Scene
{
	public const float frame = 1 / 60f;

	/// <summary>
	/// The static flags of the game's scripts, and their values at the start of a run.
	/// </summary>
	static readonly FieldInfo[] flags = new[] { typeof (myPlayController), typeof (EngineScript) }
		.SelectMany (t => t.GetFields (BindingFlags.Public | BindingFlags.Static)).ToArray ();
	static readonly object[] startFlags = flags.Select (f => f.GetValue (null)).ToArray ();

	public readonly MonoBehaviour script;

	public Scene (string name, params string[] args)
	{
		GameObject.scene.Clear ();
		PlayerPrefs.saved.Clear ();
		Time.later.Clear ();
		Time.time = 0;
		Application.loadedLevel = -1;
		AdsManager.Instance = new AdsManager ();
		for (int i = 0; i < flags.Length; i++) {
			flags [i].SetValue (null, startFlags [i]);
		}

		script = name == "menu" ? LoadMenu () : LoadCar ();
		foreach (string[] pair in args.Where (a => a.Contains ('=')).Select (a => a.Split ('=', 2))) {
			FieldInfo flag = flags.FirstOrDefault (f => f.Name == pair [0]);
			if (flag != null) {
				flag.SetValue (null, bool.Parse (pair [1]));
			} else {
				PlayerPrefs.saved [pair [0]] = int.TryParse (pair [1], out int i) ? i : pair [1];
			}
		}
		script.SendMessage ("Start");
	}

	static MonoBehaviour LoadMenu ()
	{
		menuController menu = new GameObject ("menu").AddComponent<menuController> ();
		foreach (FieldInfo field in typeof (menuController).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof (GameObject[])) {
				field.SetValue (menu, Enumerable.Range (0, 5).Select (i => new GameObject ("car" + i)).ToArray ());
			} else if (field.FieldType == typeof (GameObject)) {
				field.SetValue (menu, new GameObject (field.Name));
			} else {
				field.SetValue (menu, new GameObject (field.Name).AddComponent (field.FieldType));
			}
		}

		// Placed as in the scene: the first car shown, the no-video text and loading image off, the
		// level pages and their lock buttons inside level selection, the control choice inside settings.
		foreach (GameObject car in menu.cars.Skip (1)) {
			car.SetActive (false);
		}
		menu.noVideoText.enabled = false;
		menu.loadingImage.SetActive (false);
		menu.levelSelectionDg2.SetActive (false);
		menu.levelSelectionDg3.SetActive (false);
		foreach (GameObject o in GameObject.scene) {
			if (Regex.IsMatch (o.name, @"^(levelSelectionDg|lockButton)\d")) {
				o.transform.parent = menu.levelSelectionDg.transform;
			} else if (Regex.IsMatch (o.name, "^(check|steeringBtn|buttonsBtn|tiltBtn)$")) {
				o.transform.parent = menu.settingDg.transform;
			}
		}
		return menu;
	}

	static MonoBehaviour LoadCar ()
	{
		GameObject car = new GameObject ("car");
		car.AddComponent<AudioSource> ();
		myCar player = car.AddComponent<myCar> ();
		// The bullet is a prefab, not an object of the scene.
		player.bullet = new GameObject ("bullet");
		player.bullet.SetActive (false);
		player.fireSound = new AudioClip { name = "fireSound" };
		new GameObject ("muzzle").transform.position = new Vector3 (0, 1, 2);
		Trigger ("finish", "Untagged");
		Trigger ("speedUp", "speedUp");
		Trigger ("fly", "fly").AddComponent<flyInstructions> ().enabled = false;
		return player;
	}

	static GameObject Trigger (string name, string tag)
	{
		GameObject trigger = new GameObject (name) { tag = tag };
		trigger.AddComponent<Collider> ();
		return trigger;
	}

	/// <summary>
	/// One frame per event: a public method of the script is a button press, a KeyCode is that key
	/// held for the frame, wait:S lets S seconds pass, a trigger's name drives the car into it.
	/// </summary>
	public void Play (params string[] events)
	{
		foreach (string e in events.Where (e => !e.Contains ('='))) {
			Console.WriteLine ("> " + e);
			bool wait = e.StartsWith ("wait:");
			Time.Pass (wait ? float.Parse (e.Substring (5), CultureInfo.InvariantCulture) : frame);
			Input.keyDown = Enum.TryParse (e, out KeyCode key) ? key : KeyCode.None;
			GameObject trigger = GameObject.scene.Find (o => o.name == e && o.GetComponent<Collider> () != null);
			if (script.GetType ().GetMethod (e, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) {
				script.SendMessage (e);
			} else if (trigger != null) {
				script.SendMessage ("OnTriggerEnter", trigger.GetComponent<Collider> ());
			} else if (!wait && Input.keyDown == KeyCode.None) {
				Console.WriteLine ("no such event here: " + e);
			}
			script.SendMessage ("Update");
		}
		Input.keyDown = KeyCode.None;
	}

	/// <summary>
	/// What the player would see now.
	/// </summary>
	public string Report ()
	{
		List<GameObject> all = GameObject.scene;
		List<string> report = new List<string> {
			"active objects: " + string.Join (", ", all.Where (o => o.activeInHierarchy).Select (o => o.name)),
			"enabled texts: " + string.Join (", ", all.Where (o => o.activeInHierarchy && o.GetComponent<Text> ()?.enabled == true)
				.Select (o => $"{o.name} \"{o.GetComponent<Text> ().text}\"")),
			"AudioListener.volume: " + AudioListener.volume,
			"saved prefs: " + string.Join (", ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)),
			"loaded scene: " + (Application.loadedLevel < 0 ? "none" : Application.loadedLevel),
			"flags: " + string.Join (", ", flags.Select (f => f.DeclaringType.Name + "." + f.Name + "=" + f.GetValue (null))),
		};
		if (script is menuController menu) {
			report.Add ("check mark at: " + menu.check.rectTransform.localPosition);
		} else {
			report.Add ("bullets fired: " + all.Count (o => o.name == "bullet(Clone)"));
			report.Add ("flyInstructions enabled: " + all.Find (o => o.name == "fly").GetComponent<flyInstructions> ().enabled);
		}
		return string.Join (Environment.NewLine, report);
	}
}
