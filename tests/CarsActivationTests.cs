/*
 * Drives CarsActivation through the host's Load, Frame and Play, so every test runs on the same
 * static state: saved ints, sound volume, both level flags and the host's scene and clock. Load
 * builds a fresh scene and resets the clock, so the tests start from Load and then advance time in
 * whole frames. Each assertion checks a state reached after an exact number of frames. Timings are
 * written as seconds times 64.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of CarsActivation, then the rules that the jobs rest on, all in the start's scene.
/// The engine's state is static, so the tests stay in this one class, which xunit runs in turn.
/// </summary>
public class CarsActivationTests {

	/// <summary>
	/// xunit builds a new instance for each test, so this resets state before every test.
	/// </summary>
	public CarsActivationTests () {
		PlayerPrefs.DeleteAll ();
		// Play stops as soon as this flag is set, so a flag left true from an earlier test would
		// make Play run no frames at all.
		LevelCompleteHandler.IsLevelComplte = false;
	}

	/// <summary>
	/// Runs frames with that collider inside the trigger; 64 frames make a second.
	/// </summary>
	static void Run (CarsActivation activation, Collider inside, int frames) {
		// FrameTime is 1/64, a power of two, so after 64 frames the clock reads exactly 1.0 and
		// sums such as 4 * 64 frames land on 4.0 with no rounding drift.
		for (int i = 0; i < frames; i++) {
			Program.Frame (activation, inside);
		}
	}

	/// <summary>
	/// Loads one level of each kind in turn (1, 3 and 6, then 2) in a single test and checks the
	/// objects and positions the setup puts in place.
	/// </summary>
	[Fact]
	public void SetupSwitchesOnTheObjectsOfEachKindOfLevel () {
		CarsActivation lift = Program.Load (1);
		Assert.True (lift.CarPlayer1.activeSelf && lift.CarPlayer2.activeSelf && lift.CarPlayer3.activeSelf);
		Assert.True (lift.CArCam1.activeSelf && lift.Track1.activeSelf && lift.Lift1.activeSelf && lift.FailColliderLoading.activeSelf);
		Assert.Same (lift.Tex1, lift.TrainEngine.GetComponent<Renderer> ().material.mainTexture);
		Assert.Equal (lift.tex1, System.Array.ConvertAll (lift.Terrainn.terrainData.splatPrototypes, layer => layer.texture));
		Assert.Equal (new Vector3 (657.26f, 1.9f, 33.05f), lift.gameObject.transform.position);

		CarsActivation plane = Program.Load (3);
		Assert.True (plane.PlaneLift.activeSelf && plane.FailColliderLanding.activeSelf && !plane.Lift1.activeSelf);
		Assert.Equal (new Vector3 (390.92f, 1.78f, 361.3f), plane.CarPlayer2.transform.position);
		Assert.Equal (new Vector3 (348.79f, .436f, 351.15f), plane.gameObject.transform.position);
		Assert.True (Program.Load (6).Track2.activeSelf);

		CarsActivation train = Program.Load (2);
		Assert.True (train.TrainPlayer.activeSelf && train.Camera1Button.activeSelf && !train.CarPlayer1.activeSelf);
		Assert.False (train.gameObject.GetComponent<MeshRenderer> ().enabled);
	}

	[Theory]
	[InlineData (1, "Instrucion1")]
	[InlineData (2, "Instrucion2")]
	[InlineData (3, "Instrucion3")]
	public void InstructionPanelOfTheLevelsKindShowsForJustOverFourSeconds (int level, string panel) {
		CarsActivation activation = Program.Load (level);
		GameObject shown = (GameObject) typeof (CarsActivation).GetField (panel).GetValue (activation);
		// After 256 frames the clock reads exactly 4.0 and the panel is still on, but the very
		// next frame switches it off.
		Run (activation, null, 4 * 64);
		Assert.True (shown.activeSelf);
		Run (activation, null, 1);
		Assert.False (shown.activeSelf);
	}

	[Fact]
	public void CarStayingOverThreeSecondsIsParkedAndTheTriggerMovesAhead () {
		CarsActivation activation = Program.Load (1);
		GameObject car = activation.CarPlayer1;
		// After three whole seconds inside the trigger the car is still free and the sound is
		// muted. The 193rd frame is the one that parks it.
		Run (activation, car.GetComponent<Collider> (), 3 * 64);
		Assert.False (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (0, AudioListener.volume);
		Run (activation, car.GetComponent<Collider> (), 1);
		Assert.Equal (new Vector3 (657.36f, 1.71f, 31.75f), car.transform.position);
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (car.GetComponent<RCC_CarControllerV3> ().enabled);
		// The trigger has moved to a new position, which marks the next stop.
		Assert.Equal (new Vector3 (657.6f, 1.766f, 47.89f), activation.gameObject.transform.position);
	}

	[Fact]
	public void TwoSecondsAfterParkingTheNextCarTakesOver () {
		CarsActivation activation = Program.Load (1);
		// Past the instruction panel, whose end restarts the hand-over's two seconds.
		Run (activation, null, 5 * 64);
		Run (activation, activation.CarPlayer1.GetComponent<Collider> (), 3 * 64 + 1);
		// The frame that parked the car counts as the first of the two seconds.
		Run (activation, null, 2 * 64 - 1);
		Assert.True (activation.CArCam1.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		// This is the 128th frame counted from the parking frame, so exactly two seconds have
		// passed.
		Run (activation, null, 1);
		Assert.False (activation.CArCam1.activeSelf);
		Assert.True (activation.CArCam2.activeSelf);
		Assert.True (activation.CarPlayer2.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.Equal (1, AudioListener.volume);
		Assert.False (activation.Lift1.activeSelf);
		Assert.True (activation.Lift2.activeSelf);
	}

	[Fact]
	public void CountdownShowsEachSecondAndMarksTheLevelFailedWhenItRunsOut () {
		CarsActivation activation = Program.Load (1);
		Assert.True (activation.Timmer.activeSelf && activation.Best.activeSelf && activation.Current.activeSelf && activation.High.activeSelf);
		// Load gives every level 60 seconds, because it fills SetLevelTime with 60 for all 13
		// entries.
		Run (activation, null, 64);
		Assert.Equal ("60", activation.TimerText.text);
		// The frames now total 60 * 64 - 1, so the clock is just short of 60 s and the display
		// reads 2, one behind the time actually left.
		Run (activation, null, 59 * 64 - 1);
		Assert.Equal ("2", activation.TimerText.text);
		Assert.False (LevelFAilHAndle.IsLevlFail);
		Run (activation, null, 1);
		Assert.Equal ("1", activation.TimerText.text);
		Assert.True (LevelFAilHAndle.IsLevlFail);
	}

	[Fact]
	public void ThirdHandOverStopsTheCountdownScoresAndMarksTheLevelComplete () {
		// An earlier best of 5 is low enough that any completing score beats it.
		PlayerPrefs.SetInt ("HighScore3", 5);
		CarsActivation activation = Program.Load (3);
		Program.Play (activation, 60);
		Assert.True (LevelCompleteHandler.IsLevelComplte);
		Assert.Equal (new Vector3 (348.97f, .187f, 361.37f), activation.CarPlayer3.transform.position);
		Assert.Equal (Quaternion.Euler (0, 90, 0), activation.CarPlayer3.transform.rotation);
		Assert.False (activation.gameObject.GetComponent<MeshRenderer> ().enabled);
		Assert.False (activation.gameObject.GetComponent<BoxCollider> ().enabled);
		// The timer shows the second before its tick, so one second fewer is left.
		int left = int.Parse (activation.TimerText.text) - 1;
		int score = int.Parse (activation.CurrentText.text);
		// The score lies between 13 points for each second left plus 500 and the same plus 999.
		// For example, with 40 seconds left the range is 1020 to 1519.
		Assert.InRange (score, left * 13 + 500, left * 13 + 999);
		// The best shown stays the old value of 5 even though the new score has been saved.
		Assert.Equal ("5", activation.HighText.text);
		Assert.Equal (score, PlayerPrefs.GetInt ("HighScore3"));
		// The tick under way is the last one.
		Run (activation, null, 60 * 64);
		Assert.Equal (left.ToString (), activation.TimerText.text);
		Assert.False (LevelFAilHAndle.IsLevlFail);
		// A fresh Load of the same level reads the saved best back into BestText.
		Assert.Equal (score.ToString (), Program.Load (3).BestText.text);
	}

	[Fact]
	public void ObjectNotTaggedCarIsNeverParked () {
		CarsActivation activation = Program.Load (1);
		// This collider has no Car tag and no Rigidbody, and it stays inside for five seconds.
		Run (activation, new GameObject ("Rock").AddComponent<BoxCollider> (), 5 * 64);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (new Vector3 (657.26f, 1.9f, 33.05f), activation.gameObject.transform.position);
		// Nor did its time count toward the car's three seconds.
		Run (activation, activation.CarPlayer1.GetComponent<Collider> (), 3 * 64);
		Assert.False (activation.CarPlayer1.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void CarLeavingEarlyGetsTheSoundBackAndKeepsItsTime () {
		CarsActivation activation = Program.Load (1);
		Collider car = activation.CarPlayer1.GetComponent<Collider> ();
		// The car stays for two seconds and then exits, which brings the sound back. One more
		// second inside makes three seconds in total, and only the frame after that parks the car.
		Run (activation, car, 2 * 64);
		activation.gameObject.SendMessage ("OnTriggerExit", car);
		Assert.Equal (1, AudioListener.volume);
		Run (activation, car, 64);
		Assert.False (activation.CarPlayer1.GetComponent<Rigidbody> ().isKinematic);
		Run (activation, car, 1);
		Assert.True (activation.CarPlayer1.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void ScoreNotHigherThanTheBestIsNotSaved () {
		// No score can reach 100000. With 60 seconds at most, the ceiling is 60 * 13 + 999, which
		// is 1779.
		PlayerPrefs.SetInt ("HighScore1", 100000);
		CarsActivation activation = Program.Load (1);
		Program.Play (activation, 60);
		Assert.True (LevelCompleteHandler.IsLevelComplte);
		Assert.Equal ("100000", activation.HighText.text);
		Assert.Equal (100000, PlayerPrefs.GetInt ("HighScore1"));
	}

	[Fact]
	public void TrainLevelStartsNoCountdown () {
		CarsActivation activation = Program.Load (2);
		// The host runs 61 seconds, one more than the 60-second countdown. TimerText stays null,
		// which is the value a new Text holds when Load creates it.
		Run (activation, null, 61 * 64);
		Assert.False (activation.Timmer.activeSelf);
		Assert.Null (activation.TimerText.text);
		Assert.False (LevelFAilHAndle.IsLevlFail);
	}
}
