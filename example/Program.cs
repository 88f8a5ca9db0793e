// The engine's host part, standing in for the Unity player: it saves the level as the level menu
// would, lays out the level's scene, runs frames of frame time and prints what each frame changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// The length of a frame in seconds: a power of two, so that timers add up without rounding.
	/// </summary>
	public const float FrameTime = 1f / 64;

	static List<GameObject> scene;
	static Dictionary<string, string> seen;
	static float clock;

	static void Main (string[] args) {
		if (args.Length == 0) {
			Console.WriteLine ("usage: dotnet run --project example -- LEVEL (1 to 12)");
			return;
		}
		int level = int.Parse (args [0]);
		CarsActivation activation = Load (level);
		// Train levels switch on no car: the train is driven by scripts outside this code, so only the
		// setup and the instruction panel run.
		Play (activation, CarInside () != null ? float.MaxValue : 5);
		Console.WriteLine ("score " + activation.CurrentText.text + ", best shown " + activation.HighText.text + ", saved high score " + PlayerPrefs.GetInt ("HighScore" + level) + ", complete " + LevelCompleteHandler.IsLevelComplte + ", failed " + LevelFAilHAndle.IsLevlFail);
	}

	/// <summary>
	/// Saves the level under PlayerPrefs "Level", lays out the objects that CarsActivation's public
	/// fields name, each GameObject switched off, and lets the engine call Start.
	/// </summary>
	public static CarsActivation Load (int level) {
		PlayerPrefs.SetInt ("Level", level);
		GameObject trigger = new GameObject ("Trigger");
		trigger.AddComponent<MeshRenderer> ();
		trigger.AddComponent<BoxCollider> ();
		CarsActivation activation = trigger.AddComponent<CarsActivation> ();
		scene = new List<GameObject> { trigger };
		foreach (FieldInfo field in typeof (CarsActivation).GetFields ()) {
			GameObject thing = new GameObject (field.Name);
			if (field.FieldType == typeof (GameObject)) {
				thing.SetActive (false);
				field.SetValue (activation, thing);
				scene.Add (thing);
			} else if (field.FieldType == typeof (Text)) {
				field.SetValue (activation, thing.AddComponent<Text> ());
				scene.Add (thing);
			} else if (field.FieldType == typeof (Terrain)) {
				field.SetValue (activation, thing.AddComponent<Terrain> ());
				scene.Add (thing);
			} else if (field.FieldType == typeof (Texture)) {
				field.SetValue (activation, new Texture { name = field.Name });
			} else if (field.FieldType == typeof (Texture2D[])) {
				field.SetValue (activation, Enumerable.Range (0, 3).Select (i => new Texture2D { name = field.Name + "[" + i + "]" }).ToArray ());
			}
			// Only the first car of each group starts with its controller on.
			if (field.Name.StartsWith ("CarPlayer")) {
				thing.tag = "Car";
				thing.AddComponent<RCC_CarControllerV3> ().enabled = int.Parse (field.Name.Substring (9)) % 3 == 1;
				thing.AddComponent<Rigidbody> ();
				thing.AddComponent<BoxCollider> ();
			}
		}
		activation.TrainEngine.AddComponent<MeshRenderer> ();
		activation.SetLevelTime = Enumerable.Repeat (60, 13).ToArray ();
		seen = Look ();
		clock = 0;
		trigger.SendMessage ("Start");
		Report ();
		return activation;
	}

	/// <summary>
	/// Runs one frame as the engine does: OnTriggerStay while a collider is inside the trigger and the
	/// trigger's collider is on, then Update, then the coroutines.
	/// </summary>
	public static void Frame (CarsActivation activation, Collider inside) {
		Time.deltaTime = FrameTime;
		clock += FrameTime;
		if (inside != null && activation.gameObject.GetComponent<BoxCollider> ().enabled) {
			activation.gameObject.SendMessage ("OnTriggerStay", inside);
		}
		activation.gameObject.SendMessage ("Update");
		activation.RunCoroutines ();
		Report ();
	}

	/// <summary>
	/// Runs frames until the level is complete or failed or the seconds have passed, the car being
	/// driven inside the trigger.
	/// </summary>
	public static void Play (CarsActivation activation, float seconds) {
		for (float end = clock + seconds; clock < end && !LevelCompleteHandler.IsLevelComplte && !LevelFAilHAndle.IsLevlFail;) {
			Frame (activation, CarInside ());
		}
	}

	/// <summary>
	/// The player drives straight into the trigger the first car switched on whose controller is on
	/// and that is not parked yet.
	/// </summary>
	static Collider CarInside () {
		GameObject car = scene.FirstOrDefault (thing => thing.tag == "Car" && thing.activeSelf && thing.GetComponent<RCC_CarControllerV3> ().enabled && !thing.GetComponent<Rigidbody> ().isKinematic);
		return car?.GetComponent<Collider> ();
	}

	static Dictionary<string, string> Look () {
		Dictionary<string, string> facts = new Dictionary<string, string> { { "sound volume", "" + AudioListener.volume } };
		foreach (GameObject thing in scene) {
			facts [thing.name + " on"] = "" + thing.activeSelf;
			facts [thing.name + " position"] = "" + thing.transform.position;
			facts [thing.name + " rotation"] = "" + thing.transform.rotation.eulerAngles;
			facts [thing.name + " controller on"] = "" + thing.GetComponent<RCC_CarControllerV3> ()?.enabled;
			facts [thing.name + " kinematic"] = "" + thing.GetComponent<Rigidbody> ()?.isKinematic;
			facts [thing.name + " shown"] = "" + thing.GetComponent<Renderer> ()?.enabled;
			facts [thing.name + " texture"] = thing.GetComponent<Renderer> ()?.material.mainTexture?.name;
			facts [thing.name + " collider on"] = "" + thing.GetComponent<Collider> ()?.enabled;
			facts [thing.name + " text"] = thing.GetComponent<Text> ()?.text;
			facts [thing.name + " layers"] = string.Join (" ", thing.GetComponent<Terrain> ()?.terrainData.splatPrototypes.Select (layer => layer.texture.name) ?? new string [0]);
		}
		return facts;
	}

	static void Report () {
		Dictionary<string, string> now = Look ();
		foreach (string fact in now.Keys.Where (fact => now [fact] != seen [fact])) {
			Console.WriteLine (clock.ToString ("0.000") + "s " + fact + ": " + now [fact]);
		}
		seen = now;
	}
}
