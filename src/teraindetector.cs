/*
 * Detects collisions with objects tagged Terrain. On such a hit it raises a shared static flag,
 * freezes time, shows a level-failed object and calls the ad manager. Start resets the flag for
 * each scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class teraindetector : MonoBehaviour {

    /// <summary>
    /// Because the flag is static, other scripts can read it without a reference to this component.
    /// </summary>
    public static bool isterrain;
    public GameObject  lvl_fail;

	// Use this for initialization
	void Start () {

        isterrain = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision col)
   {
        // Collisions with objects that lack the Terrain tag are ignored.
        if (col.gameObject.tag == "Terrain")
        {
            isterrain = true;
            StartCoroutine(wait());
            // Freezing the time scale stops physics while the failure panel is shown.
            Time.timeScale = 0;
            lvl_fail.SetActive(true);
            AdsManagerIxledex.Instace.DestroyNativeSmallTopCentre();
            AdsManagerIxledex.Instace.ShowNativeSmallTopLeft();
            AdsManagerIxledex.Instace.ShowNativeSmallTopRight();
            AdsManagerIxledex.Instace.ShowHeyzapAdmobUnityApplovin();
        }

    }


	IEnumerator wait()
	{
		yield return new WaitForSeconds(5);
	}
}
