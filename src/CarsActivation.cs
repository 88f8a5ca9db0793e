/*
 * Runs one level of a car-loading game. At start it reads the saved level number from PlayerPrefs
 * and, in one branch per level from 1 to 12, turns on that level's cars, cameras, lifts, track,
 * train and terrain textures; on car levels it also moves this trigger object to its first slot.
 * When a Car-tagged collider stays inside this object's trigger for over 3 seconds, OnTriggerStay
 * snaps a car into place, freezes it and moves the trigger to the next slot. Two seconds later
 * Update hands control to the next car and camera, and after the third car it stops the countdown,
 * scores the run and raises the shared level-complete flag. TimerCo counts the level time down
 * once per second and raises the shared fail flag if it reaches zero first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarsActivation : MonoBehaviour {

	/// <summary>
	/// Twelve cars in four sets of three: 1–3 serve levels 1 and 3, 4–6 serve levels 4 and 6, 7–9
	/// serve levels 7 and 9, and 10–12 serve levels 10 and 12. Update enables the second and third
	/// car's RCC_CarControllerV3 at the first and second hand-overs.
	/// </summary>
	public GameObject CarPlayer1;
	public GameObject CarPlayer2;
	public GameObject CarPlayer3;
	public GameObject CarPlayer4;
	public GameObject CarPlayer5;
	public GameObject CarPlayer6;
	public GameObject CarPlayer7;
	public GameObject CarPlayer8;
	public GameObject CarPlayer9;
	public GameObject CarPlayer10;
	public GameObject CarPlayer11;
	public GameObject CarPlayer12;

	/// <summary>
	/// Cameras paired by index with the cars above. Start enables the first camera of the level's
	/// set, and each hand-over in Update swaps the active camera for the next one.
	/// </summary>
	public GameObject CArCam1;
	public GameObject CArCam2;
	public GameObject CArCam3;
	public GameObject CArCam4;
	public GameObject CArCam5;
	public GameObject CArCam6;
	public GameObject CArCam7;
	public GameObject CArCam8;
	public GameObject CArCam9;
	public GameObject CArCam10;
	public GameObject CArCam11;
	public GameObject CArCam12;


	/// <summary>
	/// Lift1 to Lift3 are shown one at a time on lift levels 1, 4, 7 and 10. Start shows Lift1, and
	/// each of the first two hand-overs hides one and shows the next. PlaneLift is shown instead on
	/// levels 3, 6, 9 and 12, where all three lifts are hidden.
	/// </summary>
	public GameObject Lift1;
	public GameObject Lift2;
	public GameObject Lift3;
	public GameObject PlaneLift;

	/// <summary>
	/// One train per track for train levels 2, 5, 8 and 11, which activate TrainPlayer to
	/// TrainPlayer4 in turn and hide TrainTemp. On car levels TrainTemp is repositioned instead,
	/// and levels 3, 6 and 12 also deactivate their track's train.
	/// </summary>
	public GameObject TrainPlayer;
	public GameObject TrainPlayer2;
	public GameObject TrainPlayer3;
	public GameObject TrainPlayer4;
	public GameObject DestinationPoint;
	public GameObject TrainTemp;
	public GameObject Arrow;

	/// <summary>
	/// Start shows Panel on levels 5, 8 and 11 and hides it on the car levels. RccCanvas is hidden
	/// on all four train levels.
	/// </summary>
	public GameObject Panel;
	public GameObject RccCanvas;

	//Level Buttons
	public GameObject Camera1Button;
	public GameObject Camera2Button;
	public GameObject Camera3Button;
	public GameObject Camera4Button;


	//Scene Change
	public Texture Tex1;
	public Texture Tex2;
	public Texture Tex3;
	public Texture Tex4;
	/// <summary>
	/// Tex1 to Tex4 go onto TrainEngine's material on the car levels, one texture per track group:
	/// Tex1 for levels 1 and 3, Tex2 for 4 and 6, Tex3 for 7 and 9, Tex4 for 10 and 12.
	/// </summary>
	public GameObject TrainEngine;


	//Track Objects;


	public GameObject Track1;
	public GameObject Track2;
	public GameObject Track3;
	public GameObject Track4;
	/// <summary>
	/// Each level enables the one track of its group: Track1 for levels 1–3, Track2 for 4–6, Track3
	/// for 7–9 and Track4 for 10–12. ThirdExtraTrack is enabled only on level 8.
	/// </summary>
	public GameObject ThirdExtraTrack;

	//Fail Object
	public GameObject FailColliderLoading;
	/// <summary>
	/// Start enables FailColliderLoading on lift levels 1, 4, 7 and 10 and FailColliderLanding on
	/// plane-lift levels 3, 6, 9 and 12. Neither is enabled on the train levels.
	/// </summary>
	public GameObject FailColliderLanding;

	//instruction objcts
	public GameObject Instrucion1;
	public GameObject Instrucion2;
	public GameObject Instrucion3;
	/// <summary>
	/// These flags pick which instruction panel Update shows. Ins1 is used on lift levels, Ins2 on
	/// train levels and Ins3 on plane-lift levels; Start sets exactly one of them for each level
	/// from 1 to 12.
	/// </summary>
	private bool Ins1 = false;
	private bool Ins2 = false;
	private bool Ins3 = false;

	/// <summary>
	/// Seconds since the instruction panel appeared. All three Ins blocks in Update share it, and
	/// it is not reset after the panel closes.
	/// </summary>
	private float TimerIns;
	//Timer Handler
	public int[] SetLevelTime;
	/// <summary>
	/// Saved level number, read once in Start. It indexes SetLevelTime and forms the high-score
	/// key, so SetLevelTime needs an entry at every level index used; for example, level 12 needs a
	/// length of at least 13.
	/// </summary>
	private int LevelCheck = 0;
	/// <summary>
	/// Seeded from SetLevelTime[LevelCheck] and decremented once per second by TimerCo.
	/// </summary>
	private int LevelTime;
	private bool IsCountdownOn = true;
	public Text TimerText;
	public GameObject Timmer;


	//Score Handler
	public GameObject Best;
	public GameObject Current;
	public GameObject High;

	/// <summary>
	/// Best score stored for this level, loaded in Start under highScoreKey. PlayerPrefs.GetInt
	/// returns 0 when the key is missing, so a first run compares against 0.
	/// </summary>
	public int highScore = 0;
	/// <summary>
	/// Per-level PlayerPrefs key, rebuilt in Start as "HighScore" followed by the level number; for
	/// example, level 4 uses "HighScore4".
	/// </summary>
	string highScoreKey = "HighScore";
	public Text CurrentText;
	public Text BestText;
	public Text HighText;

	/// <summary>
	/// Seconds a Car-tagged collider has stayed in the trigger. Only the slot branches in
	/// OnTriggerStay reset it to 0; OnTriggerExit leaves it unchanged.
	/// </summary>
	private float Tim = 0;
	/// <summary>
	/// Delay timer for the hand-over step in Update. It counts up while IsEnter is set, fires after
	/// 2 seconds and then returns to 0. The instruction blocks also zero it when their panel
	/// closes.
	/// </summary>
	float Timer;
	/// <summary>
	/// Counter counts hand-overs done in Update; CounterCar counts cars placed in OnTriggerStay.
	/// </summary>
	int Counter;
	int CounterCar;
	int CountArrow;

	/// <summary>
	/// Raised by OnTriggerStay on each placement and lowered by Update when the 2-second delay
	/// ends.
	/// </summary>
	bool IsEnter;
	bool IsNext;
	bool IsLevelNumber3;
	/// <summary>
	/// Start sets at most one of these level flags, and only levels 1, 3, 4, 6, 7, 9, 10 and 12 set
	/// one. Update tests them in pairs that share a car set, and OnTriggerStay picks the placement
	/// slots from them.
	/// </summary>
	bool IsLevel1;
	bool IsLevel2;
	bool IsLevel3;
	bool IsLevel4;
	bool IsLevel5;
	bool IsLevel6;
	bool IsLevel7;
	bool IsLevel8;
	bool IsLevel9;
	bool IsLevel10;
	bool IsLevel11;
	bool IsLevel12;
	bool IsLevel13;
	bool IsLevel14;
	bool IsLevel15;
	/// <summary>
	/// Set on lift levels 1, 4, 7 and 10 so that hand-overs step the visible lift from Lift1
	/// through Lift3.
	/// </summary>
	private bool IsLift;

	//Terrain textures
	public Texture2D[] tex1;
	/// <summary>
	/// Terrain layer textures, one array per track group. Start builds one SplatPrototype per
	/// texture from the group's array and replaces the terrain's splat prototypes with that set.
	/// </summary>
	public Texture2D[] tex2;
	public Texture2D[] tex3;
	public Texture2D[] tex4;
	public Terrain Terrainn;

	// Use this for initialization
	void Start () {
		// Hide the timer and score widgets first; they are shown again at the end of Start only
		// for levels that run a countdown. AudioListener.volume is global, so it is set back to
		// full here.
		Timmer.SetActive (false);
		Best.SetActive (false);
		Current.SetActive (false);
		High.SetActive (false);
		AudioListener.volume = 1;
		// PlayerPrefs.GetInt returns 0 when "Level" was never saved. In that case none of the
		// level branches below runs, and SetLevelTime[0] supplies the time.
		LevelCheck = PlayerPrefs.GetInt ("Level");

		LevelTime = SetLevelTime [LevelCheck];

		// Clears the shared static fail flag. Static fields keep their value across scene loads,
		// so a failure from a previous run would otherwise still be set.
		LevelFAilHAndle.IsLevlFail = false;
		highScoreKey = "HighScore" + LevelCheck;
		highScore = PlayerPrefs.GetInt (highScoreKey);


		// Each branch sets up one level, and levels come in threes per track group: lift levels 1,
		// 4, 7 and 10, train levels 2, 5, 8 and 11, and plane-lift levels 3, 6, 9 and 12. Level 1
		// enables cars 1 to 3 with camera 1 and puts the trigger at the first lift slot.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			Ins1 = true;
			CArCam1.SetActive (true);
			// First slot for the trigger. OnTriggerStay then moves it along the same x to the next
			// slots, at z 47.89 and then 61.55.
			this.gameObject.transform.position = new Vector3 (657.26f, 1.9f, 33.05f);

			Panel.SetActive (false);
			IsLift = true;
			Track1.SetActive (true);
			Lift1.SetActive (true);
			IsLevel1 = true;
			CarPlayer1.SetActive (true);
			CarPlayer2.SetActive (true);
			CarPlayer3.SetActive (true);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex1;
			FailColliderLoading.SetActive (true);
			// Builds one SplatPrototype per texture; every branch repeats this with its own
			// group's array.
			SplatPrototype[] splats = new SplatPrototype[tex1.Length];
			for (int i = 0; i < tex1.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex1[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		}
		else if (PlayerPrefs.GetInt ("Level") == 2) {
			// Level 2 is a train level: the trigger's mesh is hidden, RccCanvas is turned off and
			// no IsLevel flag is set, so OnTriggerStay moves no car.
			Ins2 = true;
			Arrow.SetActive (false);
			TrainPlayer.SetActive (true);
			TrainTemp.SetActive (false);
			CArCam3.SetActive (false);
			RccCanvas.SetActive (false);
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
			Track1.SetActive (true);
			Track1.SetActive (true);
			Camera1Button.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex1.Length];
			for (int i = 0; i < tex1.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex1[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			// Level 3 reuses cars 1 to 3 but moves them to fixed start positions with zero
			// rotation, and moves the trigger to the first plane-lift slot. The three lifts are
			// hidden and PlaneLift is shown.
			Ins3 = true;
			CarPlayer1.SetActive (true);
			CarPlayer2.SetActive (true);
			CarPlayer3.SetActive (true);
			CArCam1.SetActive (true);
			this.gameObject.transform.position = new Vector3 (348.79f, .436f, 351.15f);

			IsLevel3 = true;
			PlaneLift.SetActive (true);
			Lift1.SetActive (false);
			Lift2.SetActive (false);
			Lift3.SetActive (false);
			IsLevelNumber3 = true;
			TrainPlayer.SetActive (false );
			Panel.SetActive (false);
			TrainTemp.transform.position = new Vector3 (390.83f, .18f, 365.98f);
			CarPlayer1.transform.position = new Vector3 (390.92f, 1.78f, 347.73f);
			CarPlayer1.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer2.transform.position = new Vector3 (390.92f, 1.78f, 361.3f);
			CarPlayer2.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer3.transform.position = new Vector3 (390.83f, 1.76f, 375.82f);
			CarPlayer3.transform.rotation = Quaternion.Euler (0, 0, 0);
			Track1.SetActive (true);
			CarPlayer1.SetActive (true);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex1;
			FailColliderLanding.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex1.Length];
			for (int i = 0; i < tex1.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex1[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			// Level 4 follows level 1 with cars 4 to 6, Track2 and the group-2 textures, at its
			// own coordinates.
			Ins1 = true;
			FailColliderLoading.SetActive (true);
			IsLevel4 = true;
			TrainTemp.transform.position = new Vector3 (68.68f, .14f, 36.89f);
			this.gameObject.transform.position = new Vector3 (68.6f, 1.966f, 20.29f);

			Track2.SetActive (true);
			Panel.SetActive (false);
			CArCam4.SetActive (true);
			CarPlayer4.SetActive (true);
			CarPlayer5.SetActive (true);
			CarPlayer6.SetActive (true);
			IsLift = true;
			Lift1.SetActive (true);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex2;
			SplatPrototype[] splats = new SplatPrototype[tex2.Length];
			for (int i = 0; i < tex2.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex2[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
			} else if (PlayerPrefs.GetInt ("Level") == 5) {
			// Level 5 follows level 2 with TrainPlayer2 and Track2; it also moves DestinationPoint
			// and shows Panel.
			Ins2 = true;
			DestinationPoint.transform.position = new Vector3 (394.06f, 3.63f, 394.78f);
			Arrow.SetActive (false);
			TrainTemp.SetActive (false);
			TrainPlayer2.SetActive (true);
			Panel.SetActive (true);
			Track2.SetActive (true);
			RccCanvas.SetActive (false);
			Camera2Button.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex2.Length];
			for (int i = 0; i < tex2.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex2[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		} else if (PlayerPrefs.GetInt ("Level") == 6)
		{
			// Level 6 follows level 3 with cars 4 to 6 and the group-2 textures. The trigger and
			// car start positions are the same as in level 3.
			Ins3 = true;
			print ("666666654444444444444444444444");
			this.gameObject.transform.position = new Vector3 (348.79f, .436f, 351.15f);
			PlaneLift.SetActive (true);
			CArCam4.SetActive (true);
			CarPlayer4.SetActive (true);
			CarPlayer5.SetActive (true);
			CarPlayer6.SetActive (true);
			IsLevel6 = true;
			Track2.SetActive (true);
			TrainPlayer2.SetActive (false);
			TrainTemp.transform.position = new Vector3 (390.83f, .18f, 365.98f);
			Panel.SetActive (false);
			CarPlayer4.transform.position = new Vector3 (390.92f, 1.78f, 347.73f);
			CarPlayer4.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer5.transform.position = new Vector3 (390.92f, 1.78f, 361.3f);
			CarPlayer5.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer6.transform.position = new Vector3 (390.83f, 1.76f, 375.82f);
			CarPlayer6.transform.rotation = Quaternion.Euler (0, 0, 0);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex2;
			FailColliderLanding.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex2.Length];
			for (int i = 0; i < tex2.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex2[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
			// Level 7 follows level 1 with cars 7 to 9 and Track3. TrainTemp is turned 180 degrees
			// about y, and the slots in OnTriggerStay run toward smaller z.
			Ins1 = true;
			FailColliderLoading.SetActive (true);
			this.gameObject.transform.position = new Vector3 (100.746f, 2.696f, 662.23f);
			Panel.SetActive (false);
			CArCam7.SetActive (true);
			CarPlayer7.SetActive (true);
			CarPlayer8.SetActive (true);
			CarPlayer9.SetActive (true);
			Track3.SetActive (true);
			TrainTemp.transform.position = new Vector3 (100.66f, .87f, 645.41f);
			TrainTemp.transform.rotation = Quaternion.Euler (0, 180, 0);
			Lift1.SetActive (true);
			IsLift = true;
			IsLevel7 = true;
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex3;
			SplatPrototype[] splats = new SplatPrototype[tex3.Length];
			for (int i = 0; i < tex3.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex3[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;

		} else if (PlayerPrefs.GetInt ("Level") == 8) {
			// Level 8 follows level 5 with TrainPlayer3 and Track3, plus ThirdExtraTrack.
			Ins2 = true;
			DestinationPoint.transform.position = new Vector3 (657.69f, 3.99f, 35.82f);
			DestinationPoint.transform.rotation = Quaternion.Euler(0,0,0);
			Arrow.SetActive (false);
			TrainTemp.SetActive (false);
			TrainPlayer3.SetActive (true);
			Panel.SetActive (true);
			Track3.SetActive (true);
			ThirdExtraTrack.SetActive (true);
			RccCanvas.SetActive (false);
			Camera3Button.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex3.Length];
			for (int i = 0; i < tex3.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex3[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		} else if (PlayerPrefs.GetInt ("Level") == 9)
		{
			// Level 9 follows level 3 with cars 7 to 9 and its own plane-lift slots near x 615.
			// Its cars start at the same positions that level 1 uses as its lift slots.
			Ins3 = true;
			CarPlayer7.SetActive (true);
			CarPlayer8.SetActive (true);
			CarPlayer9.SetActive (true);
			CArCam7.SetActive (true);
			this.gameObject.transform.position = new Vector3 (615.069f, .408f, 42.034f);
			IsLevel9 = true;
			PlaneLift.SetActive (true);
			Lift1.SetActive (false);
			Lift2.SetActive (false);
			Lift3.SetActive (false);
			IsLevelNumber3 = true;
			Panel.SetActive (false);
			CarPlayer7.transform.position = new Vector3 (657.36f, 1.71f, 31.75f);
			CarPlayer7.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer8.transform.position = new Vector3 (657.36f, 1.71f, 46.375f);
			CarPlayer8.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer9.transform.position = new Vector3 (657.36f, 1.71f,60.001f);
			CarPlayer9.transform.rotation = Quaternion.Euler (0, 0, 0);
			Track3.SetActive (true);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex3;
			FailColliderLanding.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex3.Length];
			for (int i = 0; i < tex3.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex3[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		}else if (PlayerPrefs.GetInt ("Level") == 10) {
			// Level 10 follows level 7 with cars 10 to 12 and Track4, on track at a height of
			// about 21 units.
			Ins1 = true;
			FailColliderLoading.SetActive (true);
			this.gameObject.transform.position = new Vector3 (636.45f, 21.79f, 654.7f);
			Panel.SetActive (false);
			CArCam10.SetActive (true);
			CarPlayer10.SetActive (true);
			CarPlayer11.SetActive (true);
			CarPlayer12.SetActive (true);

			Track4.SetActive (true);
			TrainTemp.transform.position = new Vector3 (636.47f, 20.05f, 638.21f);
			TrainTemp.transform.rotation = Quaternion.Euler (0, 180, 0);
			Lift1.SetActive (true);
			IsLift = true;
			IsLevel10 = true;
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex4;
			SplatPrototype[] splats = new SplatPrototype[tex4.Length];
			for (int i = 0; i < tex4.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex4[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;

		}else if (PlayerPrefs.GetInt ("Level") == 11) {
			// Level 11 follows level 8 with TrainPlayer4 and Track4.
			Ins2 = true;
			Arrow.SetActive (false);
			print ("ffffffffffffffggggggg");
			DestinationPoint.transform.position = new Vector3 (68.54f, 3.67f, 23.84f);
			DestinationPoint.transform.rotation = Quaternion.Euler(0,0,0);

			TrainTemp.SetActive (false);
			TrainPlayer4.SetActive (true);
			Panel.SetActive (true);
			Track4.SetActive (true);
			RccCanvas.SetActive (false);
			Camera4Button.SetActive (true);
			SplatPrototype[] splats = new SplatPrototype[tex4.Length];
			for (int i = 0; i < tex4.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex4[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		}else if (PlayerPrefs.GetInt ("Level") == 12)
		{
			// Level 12 follows level 6 with cars 10 to 12 and the group-4 textures, using the same
			// positions as levels 3 and 6.
			Ins3 = true;
			FailColliderLanding.SetActive (true);
			print ("666666654444444444444444444444");
			this.gameObject.transform.position = new Vector3 (348.79f, .436f, 351.15f);
			PlaneLift.SetActive (true);
			CArCam10.SetActive (true);
			CarPlayer10.SetActive (true);
			CarPlayer11.SetActive (true);
			CarPlayer12.SetActive (true);
			IsLevel12 = true;
			Track4.SetActive (true);
			TrainPlayer4.SetActive (false);
			TrainTemp.transform.position = new Vector3 (390.83f, .18f, 365.98f);
			Panel.SetActive (false);
			CarPlayer10.transform.position = new Vector3 (390.92f, 1.78f, 347.73f);
			CarPlayer10.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer11.transform.position = new Vector3 (390.92f, 1.78f, 361.3f);
			CarPlayer11.transform.rotation = Quaternion.Euler (0, 0, 0);
			CarPlayer12.transform.position = new Vector3 (390.83f, 1.76f, 375.82f);
			CarPlayer12.transform.rotation = Quaternion.Euler (0, 0, 0);
			TrainEngine.GetComponent<Renderer>().material.mainTexture= Tex4;
			SplatPrototype[] splats = new SplatPrototype[tex4.Length];
			for (int i = 0; i < tex4.Length; i++) {
				splats[i] = new SplatPrototype ();
				splats[i].texture = tex4[i];
			}
			Terrainn.terrainData.splatPrototypes = splats;
		}


		// This list contains every car level, so train levels 2, 5, 8 and 11 run without timer or
		// score widgets. BestText shows the stored high score before play. The coroutine is
		// started by its string name, so that name must match TimerCo.
		if (LevelCheck == 1 || LevelCheck == 3 || LevelCheck == 4 || LevelCheck == 6 || LevelCheck == 7 || LevelCheck == 9 || LevelCheck == 10 || LevelCheck == 12 || LevelCheck == 13 || LevelCheck == 15) {
			Timmer.SetActive (true);
			Best.SetActive (true);
			Current.SetActive (true);
			High.SetActive (true);
			BestText.text = highScore.ToString ("0");
			StartCoroutine ("TimerCo");

		}
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the instruction panel chosen in Start for just over 4 seconds of frame time, then
		// hides it and clears its flag so the block stops running.
		if (Ins1) {
			TimerIns += Time.deltaTime;
			Instrucion1.SetActive (true);
			if (TimerIns > 4) {
				Instrucion1.SetActive (false);
				// Timer is also zeroed here, which restarts any hand-over delay already in
				// progress.
				Timer = 0;
				Ins1 = false;
			}
		}
		if (Ins2) {
			TimerIns += Time.deltaTime;
			Instrucion2.SetActive (true);
			if (TimerIns > 4) {
				Instrucion2.SetActive (false);
				Timer = 0;
				Ins2 = false;
			}
		}
		if (Ins3) {
			TimerIns += Time.deltaTime;
			Instrucion3.SetActive (true);
			if (TimerIns > 4) {
				Instrucion3.SetActive (false);
				Timer = 0;
				Ins3 = false;
			}
		}
		// Hand-over step: each car placed sets IsEnter once. After 2 seconds, Counter follows
		// CounterCar by one, switching camera and enabling the next car's controller.
		if (IsEnter) {
			Timer += Time.deltaTime;
			if (Timer > 2) {
				IsEnter = false;
				// Counter then catches up with CounterCar. For example, the second placement sets
				// CounterCar to 2; 2 seconds later Counter becomes 2, and car 3's controller and
				// camera (in the level 1 set) are turned on.
				Counter++;
				if (Counter == 1) {
					// One block per car set covers both the lift level and the plane-lift level of
					// that set, since Start sets only one of the two flags.
					if (IsLevel1 || IsLevel3) {
						print ("gffffffffffffffffffffffffffffffffffffff");
						CArCam1.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer2.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam2.SetActive (true);
					}
					if (IsLevel4 || IsLevel6) {
						
						CArCam4.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer5.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam5.SetActive (true);
					}
					if (IsLevel7 || IsLevel9) {
						
						CArCam7.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer8.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam8.SetActive (true);
					}
					if (IsLevel10 || IsLevel12) {
						
						CArCam10.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer11.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam11.SetActive (true);
					}
					// Lift levels only: hide the current lift and show the next one.
					if (IsLift) {
						Lift1.SetActive (false);
						Lift2.SetActive (true);
					}
				}
				if (Counter == 2) {
					if (IsLevel1 || IsLevel3) {
						CArCam2.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer3.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam3.SetActive (true);
					}
					if (IsLevel4 || IsLevel6) {
						CArCam5.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer6.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam6.SetActive (true);
					}
					if (IsLevel7 || IsLevel9) {
						CArCam8.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer9.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam9.SetActive (true);
					}
					if (IsLevel10 || IsLevel12) {
						CArCam11.SetActive (false);
						AudioListener.volume = 1;
						CarPlayer12.GetComponent<RCC_CarControllerV3> ().enabled = true;
						CArCam12.SetActive (true);
					}
					if (IsLift) {
						Lift2.SetActive (false);
						Lift3.SetActive (true);
					}
				}
				// Final hand-over: no car or camera changes. Lift3 is hidden whether or not IsLift
				// is set.
				if (Counter == 3) {
					Lift3.SetActive (false);
					if (LevelCheck == 1 || LevelCheck == 3 || LevelCheck == 4 || LevelCheck == 6 || LevelCheck == 7 || LevelCheck == 9 || LevelCheck == 10 || LevelCheck == 12 || LevelCheck == 13 || LevelCheck == 15) {
						// Clearing IsCountdownOn ends the TimerCo loop, so LevelTime stops dropping and the
						// seconds left feed SetScore.
						IsCountdownOn = false;
						SetScore ();
					}
					// Shared static flag, set on every level that reaches three hand-overs,
					// whether or not the level was scored.
					LevelCompleteHandler.IsLevelComplte = true;
				}
				// Zeroed so the next placement waits its own full 2 seconds.
				Timer = 0;
			}
		}
	}
	/// <summary>
	/// The score is 13 points per second left plus a random bonus. Random.Range with int bounds
	/// excludes the upper bound, so the bonus is 500 to 999. For example, 40 seconds left gives 520
	/// plus the bonus, so 1020 to 1519 in total.
	/// </summary>
	void SetScore()
	{
		int score = 0 ;
		score = LevelTime * 13 + Random.Range (500, 1000);
		CurrentText.text = score.ToString ("0");
		// HighText shows the stored best as it was before this run, so a new record appears only
		// in CurrentText.
		HighText.text = highScore.ToString ("0");
		if (score > highScore) {
			// Saved only when strictly higher, so an equal score keeps the old record. Only
			// PlayerPrefs is updated; the highScore field keeps its loaded value.
			PlayerPrefs.SetInt (highScoreKey, score);
			Debug.Log (score);
			Debug.Log ("high score " + PlayerPrefs.GetInt (highScoreKey));
		}
	}
	/// <summary>
	/// Each pass waits one second, then shows LevelTime and decrements it. Because the decrement is
	/// postfix, the text shows the value before the drop: with 3 seconds it shows 3, 2 and 1, then
	/// exits with LevelTime at 0.
	/// </summary>
	IEnumerator TimerCo(){
		// Stops either when time reaches zero or when IsCountdownOn is cleared by the third hand-over.
		while (LevelTime> 0  && IsCountdownOn) {
			yield return new WaitForSeconds(1);
			TimerText.text= LevelTime-- .ToString ("0");
		}
		// IsCountdownOn still set means time ran out; a cleared IsCountdownOn means the third hand-over stopped the countdown.
		if (IsCountdownOn) {
			LevelFAilHAndle.IsLevlFail = true;
		}
		yield break;
	}
	/// <summary>
	/// Leaving the trigger restores the volume that OnTriggerStay muted.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Car") {
			AudioListener.volume = 1;
		}

	}
	/// <summary>
	/// Runs every physics step while a collider stays in this trigger. Inside physics callbacks
	/// Time.deltaTime returns the fixed time step, so Tim adds up the time spent inside. After 3
	/// seconds a car is treated as placed.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Car") {
			Tim +=Time.deltaTime;
			// Muted while a Car-tagged collider is inside. Volume returns to full on exit or at
			// the next hand-over.
			AudioListener.volume = 0;
			if (Tim > 3) {
				IsNext = true;
				if (IsNext) {
					IsNext = false;
					// CounterCar picks the slot below: 1, 2 or 3 for the level's first, second or
					// third car. The car that is moved is chosen by this count, not by which
					// collider triggered the call. The count advances once per placement because
					// every slot branch resets Tim to 0.
					CounterCar++;
					print (CounterCar);



					// The else-if chain relies on Start setting only one IsLevel flag. Each branch
					// places car 1, 2 or 3 of that level's set according to CounterCar.
					if (IsLevel1) {
						if (CounterCar == 1) {

							// Snap the car to its slot and freeze it. With the controller off and
							// a kinematic Rigidbody, physics no longer moves the car. The trigger
							// then moves along z to the next slot.
							CarPlayer1.transform.position = new Vector3 (657.36f, 1.71f, 31.75f);
							CarPlayer1.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer1.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer1.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (657.6f, 1.766f, 47.89f);
							print ("999999999999");
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {

							CarPlayer2.transform.position = new Vector3 (657.36f, 1.71f, 46.375f);
							CarPlayer2.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer2.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer2.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (657.37f, 1.766f, 61.55f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer3.transform.position = new Vector3 (657.36f, 1.71f, 60.001f);
							CarPlayer3.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer3.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer3.GetComponent<Rigidbody> ().isKinematic = true;
							// Third car done: hiding the trigger and disabling its collider stops
							// OnTriggerStay, so CounterCar stays at 3.
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel3) {
						// Plane-lift slots: each car is turned 90 degrees about y, and the trigger
						// steps along z by about 5 units per slot.
						if (CounterCar == 1) {
							CarPlayer1.transform.position = new Vector3 (348.97f, .187f, 351.08f);
							CarPlayer1.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer1.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer1.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 356.485f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {
							CarPlayer2.transform.position = new Vector3 (348.97f, .187f, 356.19f);
							CarPlayer2.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer2.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer2.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 361.4f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer3.transform.position = new Vector3 (348.97f, .187f, 361.37f);
							CarPlayer3.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer3.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer3.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel4) {
						// Level 4 makes the Rigidbody kinematic before disabling the controller,
						// the reverse of level 1's order; both leave the car in the same state.
						if (CounterCar == 1) {

							CarPlayer4.transform.position = new Vector3 (68.69f, 1.71f, 18.22f);
							CarPlayer4.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer4.GetComponent<Rigidbody> ().isKinematic = true;
							CarPlayer4.GetComponent<RCC_CarControllerV3> ().enabled = false;
							this.gameObject.transform.position = new Vector3 (68.6f, 1.966f, 34.41f);
							print ("999999999999");
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {
							
							CarPlayer5.transform.position = new Vector3 (68.76f, 1.831f, 32.78f);
							CarPlayer5.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer5.GetComponent<Rigidbody> ().isKinematic = true;
							CarPlayer5.GetComponent<RCC_CarControllerV3> ().enabled = false;
							this.gameObject.transform.position = new Vector3 (68.6f, 1.966f, 48.567f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer6.transform.position = new Vector3 (68.69f, 1.71f, 46.741f);
							CarPlayer6.transform.rotation = Quaternion.Euler (0, 0, 0);
							CarPlayer6.GetComponent<Rigidbody> ().isKinematic = true;
							CarPlayer6.GetComponent<RCC_CarControllerV3> ().enabled = false;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel6) {
						// Same slots as level 3, used here for cars 4 to 6.
						if (CounterCar == 1) {
							CarPlayer4.transform.position = new Vector3 (348.97f, .187f, 351.08f);
							CarPlayer4.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer4.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer4.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 356.485f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {
							
							CarPlayer5.transform.position = new Vector3 (348.97f, .187f, 356.19f);
							CarPlayer5.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer5.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer5.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 361.4f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer6.transform.position = new Vector3 (348.97f, .187f, 361.37f);
							CarPlayer6.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer6.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer6.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel7) {
						// Level 7 slots run toward smaller z with the cars facing 180 degrees, the
						// same heading Start gives TrainTemp on this level.
						if (CounterCar == 1) {
							print ("77777777777777777777777777");
							CarPlayer7.transform.position = new Vector3 (100.51f, 2.376f, 663.75f);
							CarPlayer7.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer7.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer7.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (100.746f, 2.696f, 648.23f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {

							CarPlayer8.transform.position = new Vector3 (100.51f, 2.376f, 649.41f);
							CarPlayer8.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer8.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer8.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (100.746f, 2.696f, 634.023f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer9.transform.position = new Vector3 (100.7f, 2.376f, 635.79f);
							CarPlayer9.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer9.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer9.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel9) {
						// Level 9 has its own plane-lift slots near x 615, with the trigger
						// stepping along z about 5 units per slot.
						if (CounterCar == 1) {
							print ("77777777777777777777777777");
							CarPlayer7.transform.position = new Vector3 (615.18f, .21f, 42.12f);
							CarPlayer7.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer7.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer7.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (615.069f, .408f, 47.34f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {

							CarPlayer8.transform.position = new Vector3 (615.18f, .21f, 47.54f);
							CarPlayer8.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer8.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer8.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (615.069f, .408f, 52.61f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer9.transform.position = new Vector3 (615.18f, .21f, 52.12f);
							CarPlayer9.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer9.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer9.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel10) {
						// Level 10 slots follow level 7's layout on the raised track, with the
						// cars facing 180 degrees and the trigger stepping toward smaller z.
						if (CounterCar == 1) {
							print ("77777777777777777777777777");
							CarPlayer10.transform.position = new Vector3 (636.55f, 21.64f, 655.89f);
							CarPlayer10.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer10.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer10.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (636.45f, 21.79f, 640.64f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {

							CarPlayer11.transform.position = new Vector3 (636.55f, 21.608f, 642.44f);
							CarPlayer11.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer11.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer11.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (636.45f, 21.79f, 626.62f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer12.transform.position = new Vector3 (636.55f, 21.521f, 628.44f);
							CarPlayer12.transform.rotation = Quaternion.Euler (0, 180, 0);
							CarPlayer12.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer12.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}
					else if (IsLevel12) {
						// Same slots as levels 3 and 6, used here for cars 10 to 12.
						if (CounterCar == 1) {
							CarPlayer10.transform.position = new Vector3 (348.97f, .187f, 351.08f);
							CarPlayer10.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer10.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer10.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 356.485f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 2) {
							CarPlayer11.transform.position = new Vector3 (348.97f, .187f, 356.19f);
							CarPlayer11.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer11.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer11.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.transform.position = new Vector3 (348.79f, .436f, 361.4f);
							IsEnter = true;
							Tim = 0;
						}
						if (CounterCar == 3) {
							CarPlayer12.transform.position = new Vector3 (348.97f, .187f, 361.37f);
							CarPlayer12.transform.rotation = Quaternion.Euler (0, 90, 0);
							CarPlayer12.GetComponent<RCC_CarControllerV3> ().enabled = false;
							CarPlayer12.GetComponent<Rigidbody> ().isKinematic = true;
							this.gameObject.GetComponent<MeshRenderer>().enabled = false;
							this.gameObject.GetComponent<BoxCollider>().enabled = false;
							IsEnter = true;
							Tim = 0;
						}
					}

				}
			}
		}
	}
}
