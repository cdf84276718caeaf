using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component holds no state and does nothing per frame.
/// </summary>
public class level_manager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
