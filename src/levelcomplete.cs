/*
 * When a collider tagged "Player" leaves this trigger, play freezes, the completion panel appears
 * and the static iscomplete flag is raised for the level managers.
 */
using UnityEngine;

public class levelcomplete : MonoBehaviour {
	
	public static bool iscomplete;
	public GameObject lvl_complete;
	public int val;


	// Use this for initialization
	void Start () {
		
		// The flag is static and survives scene loads, so it is reset on each load.
		iscomplete=false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}



	void OnTriggerExit (Collider col)
	{
		
		// Only the tag is compared, so any collider tagged "Player" that exits counts.
		if (col.gameObject.tag=="Player")
		{

			Time.timeScale=0;
			lvl_complete.SetActive (true);

			iscomplete=true;
			
			AdsManagerLhr.Instace.DestroyNativeSmallTopCentre();
			AdsManagerLhr.Instace.ShowNativeSmallTopLeft();
			AdsManagerLhr.Instace.ShowNativeSmallTopRight();
	
			AdsManagerLhr.Instace.ShowUnityAdmobAppLovin ();


			

			
		}
		
	}





	}
