using UnityEngine;

/// <summary>
/// Tells that the level failed: CarsActivation clears it in Start and sets it when the countdown runs out.
/// </summary>
public class LevelFAilHAndle : MonoBehaviour {
	public static bool IsLevlFail;
}
