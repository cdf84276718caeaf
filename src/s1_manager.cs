/*
 * Drives the menu screens. After a 20-second loading panel, the main panel appears. Escape opens a
 * quit panel, and the play and back buttons swap between the main and level panels. Each panel
 * change also calls the ad manager singleton to destroy or show placements. Level buttons store
 * the chosen index in PlayerPrefs before loading the scene that serves it.
 */
using UnityEngine;
using System.Collections;

public class s1_manager : MonoBehaviour {
	
	public  GameObject main_panel;
	public  GameObject level_panel;
	public  GameObject load_panel;
	public  GameObject quit_panel;

	public GameObject[] images;

	// Use this for initialization
	void Start () {
        AdsManagerIxledex.Instace.ShowInterstitial(); 
		// The time scale is set to 1 before the coroutine starts, because a frozen scale from a
		// previous scene would stall WaitForSeconds.
		Time.timeScale = 1;
		StartCoroutine(wait());
}
	
	// Update is called once per frame
	void Update () {


		// Pressing Escape only opens the quit panel. Quitting waits for onyes, and onNo closes the
		// panel again.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			quit_panel.SetActive(true);
            AdsManagerIxledex.Instace.DestroyNativeLargeTopLeft();
            AdsManagerIxledex.Instace.ShowNativeSmallTopLeft();
            AdsManagerIxledex.Instace.ShowRewardAppLovin();

        }

	}

	/// <summary>
	/// These calls swap the large ad placements for the small one while the level panel is shown,
	/// and onback reverses them.
	/// </summary>
	public void onpaly()
	{


        main_panel.SetActive(false);
		level_panel.SetActive(true);
        AdsManagerIxledex.Instace.DestroyNativeLargeTopLeft();
        AdsManagerIxledex.Instace.DestroyNativeLargeTopRight();
        AdsManagerIxledex.Instace.ShowNativeSmallTopRight();
    }



	public void onback()
	{
		level_panel.SetActive(false);
		main_panel.SetActive(true);
        AdsManagerIxledex.Instace.DestroyNativeSmallTopRight();
        AdsManagerIxledex.Instace.ShowNativeLargeTopRight();
        AdsManagerIxledex.Instace.ShowNativeLargeTopLeft();
        AdsManagerIxledex.Instace.ShowAppLovin();
    }

	/// <summary>
	/// Indices share scenes: 0 and 1 load level_A1, 2 to 4 load level_B2, 5 and 6 load level_C3, 7
	/// and 8 load level_D4, and 9 loads level_E5. Any other value does nothing.
	/// </summary>
	public void onlevelselect(int i)
	{
		if (i == 0) 
		{
			// Only index 0 also writes lockvalue, setting it to -1.
			PlayerPrefs.SetInt ("lockvalue", -1);
			// The index is stored in PlayerPrefs so it persists after the menu scene is unloaded.
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_A1");

		}
	
		else if(i==1)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			
			Application.LoadLevel ("level_A1");
		}
		else if(i==2)
		{			
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_B2");
		}
		else if(i==3)
		{			
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_B2");
		}
		else if(i==4)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_B2");
		}
		else if(i==5)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_C3");
		}
		else if(i==6)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_C3");
		}
		else if(i==7)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_D4");
		}
		else if(i==8)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_D4");
		}
		else if(i==9)
		{
			PlayerPrefs.SetInt ("levelvalue",i);
			Application.LoadLevel ("level_E5");
		}

	}

	IEnumerator wait()
	{
		// This counts scaled time, so the 20 seconds elapse only while the time scale is above 0.
		yield return new WaitForSeconds(20);
		load_panel.SetActive(false);
		main_panel.SetActive(true);
	}





    public void onyes()
    {
        Application.Quit();
    }

    public void onNo()
    {
        // This undoes the Escape branch: it hides the panel and restores the large top-left
        // placement.
        quit_panel.SetActive(false);
        AdsManagerIxledex.Instace.DestroyNativeSmallTopLeft();
        AdsManagerIxledex.Instace.ShowNativeLargeTopLeft();
    }

}
