using UnityEngine;

/// <summary>
/// Tells that the level is complete: CarsActivation sets it after the third hand-over.
/// </summary>
public class LevelCompleteHandler : MonoBehaviour {
	public static bool IsLevelComplte;
}
