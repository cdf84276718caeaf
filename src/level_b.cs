/*
 * Any collider entering the trigger stops time and raises the ifTriger flag. OnGUI then draws a
 * level-clear texture and two buttons that restore time and load build index 4 or 5.
 */
using UnityEngine;

public class level_b : MonoBehaviour {

	public GUISkin GUISkin;
	public Texture2D LevelClear;
	public bool ifTriger;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter (Collider other)
	{

		
		Time.timeScale=0;
		ifTriger=true;

	}

		void OnGUI()
		{
		
		if(ifTriger)
		{
		
		
		// The image spans 30% to 70% of the width and 15% to 65% of the height.
		GUI.DrawTexture (new Rect (Screen.width * 0.3f, Screen.height * 0.15f, Screen.width * 0.4f, Screen.height * 0.5f), LevelClear);
		
		if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.33f, Screen.width * 0.15f ,Screen.height * 0.15f), string.Empty , GUISkin.customStyles[0])) {

			
			// Time is restored first because the frozen timeScale would otherwise carry into the
			// loaded scene.
			Time.timeScale=1;

			Application.LoadLevel (4);
			
		}
		if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.47f, Screen.width * 0.15f ,Screen.height * 0.15f), string.Empty , GUISkin.customStyles[1])) {

			
			Time.timeScale=1;

			Application.LoadLevel (5);
			
		}
		
		}

		}



	
}
