// Stand-in for the vehicle-controller asset's CarControllerV2: the level managers switch its dashBoard.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour {
	public bool dashBoard;
}
