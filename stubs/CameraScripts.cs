// Stand-ins for the camera scripts SmoothFollow and MouseOrbit, which CamManager points at the truck and
// switches on and off. Without a renderer they only hold their settings.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance;
	public float height;
}

public class MouseOrbit : MonoBehaviour {
	public Transform target;
	public float distance;
}
