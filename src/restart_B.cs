/*
 * When any collider leaves this object's trigger, the game freezes and a game-over panel with two
 * image buttons appears. Either button restores normal time and loads a scene by build index.
 */
using UnityEngine;

public class restart_B : MonoBehaviour {

	public GUISkin GUISkin;
	public Texture2D texMenu, texRestart, GameOverMenu;
	public bool isPause;
	public int counter;

	// Use this for initialization
	void Start () 
	{

	}


	void OnTriggerExit(Collider other) 
	{	
		 // A time scale of 0 halts physics and scaled time, but OnGUI keeps running, so the
		 // buttons still respond.
		 Time.timeScale = 0;
		 isPause = true;
	}


	void OnGUI()
	{

		if(isPause)
		{

			GUI.DrawTexture(new Rect( Screen.width*0.3f, Screen.height*0.15f, Screen.width*0.4f, Screen.height*0.5f ),GameOverMenu);

			// Positions are screen fractions: on 1920x1080 this button sits at 816, 356.4 and
			// measures 288 by 162.
			if(GUI.Button(new Rect(Screen.width*0.425f, Screen.height*0.33f, Screen.width*0.15f, Screen.height*0.15f),string.Empty, GUISkin.customStyles[3]))
			{
				// Time scale persists across scene loads, so it is reset before loading.
				Time.timeScale = 1;
				Application.LoadLevel(4);
			}

			if(GUI.Button(new Rect(Screen.width*0.425f, Screen.height*0.47f, Screen.width*0.15f, Screen.height*0.15f),string.Empty, GUISkin.customStyles[2]))
			{
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
   
		}

	}
}
