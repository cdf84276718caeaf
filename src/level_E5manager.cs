/*
 * Handles the single stage of this scene, "levelvalue" 9, with a limit of 270 seconds. Update
 * counts down, shows a mm:ss:hundredths readout and ends the run at zero. The pause and resume
 * handlers toggle timeScale and the panels. There is no OnNext, so leaving goes through the menu
 * or restart handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// This class controls time and other conditons in level5
/// </summary>

public class level_E5manager : MonoBehaviour {


	public GameObject p_button,pause_panel, fail_panel;

	public Text timefield;


	public bool gamestart;

	/// <summary>
	/// Private and starting at 0. Only levelvalue 9 sets it, so any other value puts it below zero
	/// on the first frame and triggers the fail branch.
	/// </summary>
	private float mytime;
	private int minutes;
	private int seconds;
	private int fraction;
	private string textTime;



	public GameObject posone;
	public GameObject truk;
	
	void  Awake ()
	{
		AdsManagerLhr.Instace.DestroyNativeSmallTopRight();
		AdsManagerLhr.Instace.ShowNativeSmallTopCentre();
		AdsManagerLhr.Instace.ShowInterstitial();

	}

	void Start () {

		Time.timeScale = 1;	
		gamestart = true;

		// For example, arriving from level_D4's OnNext with 8 incremented to 9 matches here.
		if(PlayerPrefs.GetInt("levelvalue")==9)
		{
			truk.transform.position=posone.transform.position;
			truk.transform.rotation=posone.transform.rotation;
			mytime = 270.0f;

		}
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(gamestart)
		{

			
			mytime-=Time.deltaTime;

			// 270 seconds shows 04:30:00, and 10.25 shows 00:10:25.
			minutes = (int)mytime / 60;
			seconds = (int)mytime % 60;
			fraction = (int)(mytime * 100) % 100;

			textTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

			timefield.GetComponent<Text> ().text=textTime;

			// The test covers both exactly zero and overshoot, since deltaTime rarely lands on 0.
			if(mytime==0f || mytime<0.0f)
			{

				Time.timeScale=0;
				gamestart=false;
				fail_panel.SetActive(true);

				textTime= string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
				timefield.GetComponent<Text> ().text=textTime;
				truk.GetComponent<CarControllerV2>().dashBoard=false;
				p_button.SetActive(false);
				AdsManagerLhr.Instace.DestroyNativeSmallTopCentre();
				AdsManagerLhr.Instace.ShowNativeSmallTopLeft();
				AdsManagerLhr.Instace.ShowNativeSmallTopRight();
				AdsManagerLhr.Instace.ShowHeyzapAdmobUnityApplovin();

				
			}

		}


		// Completion and terrain states disable the controls even while the timer still runs.
		if (levelcomplete.iscomplete)
		{
			truk.GetComponent<CarControllerV2>().dashBoard=false;
			p_button.SetActive(false);
		}

		if(teraindetector.isterrain)
			{
			truk.GetComponent<CarControllerV2>().dashBoard=false;
			p_button.SetActive(false);

			}


	}

	public void Onpause()
	{
		truk.GetComponent<CarControllerV2>().dashBoard=false;
		p_button.SetActive(false);
		// timeScale 0 stops the countdown because deltaTime becomes 0.
		Time.timeScale=0;
		pause_panel.SetActive (true);
		AdsManagerLhr.Instace.DestroyNativeSmallTopCentre();
		AdsManagerLhr.Instace.ShowNativeSmallTopLeft();
		AdsManagerLhr.Instace.ShowNativeSmallTopRight();

		AdsManagerLhr.Instace.ShowUnityHeyzapAppLovinAdmob();
		

	}
	public void Onresume()
	{
		truk.GetComponent<CarControllerV2>().dashBoard=true;
		p_button.SetActive(true);
		Time.timeScale=1;
		pause_panel.SetActive (false);
		AdsManagerLhr.Instace.DestroyNativeSmallTopLeft();
		AdsManagerLhr.Instace.DestroyNativeSmallTopRight();
		AdsManagerLhr.Instace.ShowNativeSmallTopCentre();

}

	public void OnMenu ()
	{

		// Build index 0 is loaded. The ad calls after it still run within this call.
		Application.LoadLevel(0);
		AdsManagerLhr.Instace.DestroyNativeSmallTopLeft();
		AdsManagerLhr.Instace.DestroyNativeSmallTopRight();

		

	}
	public void OnRestart ()
	{
		

		Application.LoadLevel(Application.loadedLevel);
		AdsManagerLhr.Instace.DestroyNativeSmallTopLeft();
		AdsManagerLhr.Instace.DestroyNativeSmallTopRight();
				AdsManagerLhr.Instace.ShowNativeSmallTopCentre();


	}
}
