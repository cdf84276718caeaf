/*
 * Points the follow camera and the orbit camera at a shared target every frame. The C key cycles
 * through three modes: follow, orbit, and neither. The mode's number decides which of the two
 * components stays enabled.
 */
using UnityEngine;

public class CamManager : MonoBehaviour {

	
	private SmoothFollow cameraScript;
	private MouseOrbit orbitScript;
	
	public int cameraChangeCount;
	
	public GameObject target;
	
	public float dist = 10f;
	// Use this for initialization
	void Start () {
		
		
		cameraScript=GetComponent<SmoothFollow>();
		orbitScript=GetComponent<MouseOrbit>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// These are reassigned every frame, so changes to target or dist at run time take effect
		// at once.
		cameraScript.target=target.transform;
		cameraScript.distance=dist;
		// The height is a third of the distance, so the default dist of 10 gives about 3.33.
		cameraScript.height=dist/3;
		
		orbitScript.target=target.transform;
		orbitScript.distance=dist;
		
		
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			cameraChangeCount++;
			// The count wraps 0, 1, 2, 0, so it never reaches a value the switch lacks.
			if(cameraChangeCount==3)
			{
				cameraChangeCount=0;
			}
		}
		
		switch(cameraChangeCount)
		{

				case 0:
				       orbitScript.enabled=false;
				       cameraScript.enabled=true;
				       	break;

				case 1: 
					orbitScript.enabled=true;
				    cameraScript.enabled=false;
					break;

				// With both scripts disabled, the camera stays wherever it was last left.
				case 2:
					orbitScript.enabled=false;
				    cameraScript.enabled=false;
					break;
		}
	}
}
