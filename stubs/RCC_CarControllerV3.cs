// Stand-in for the third-party car controller asset that drives a car. CarsActivation only switches
// it on and off, so it holds nothing more.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
}
