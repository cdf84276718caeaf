using UnityEngine;

public class icons_scripts : MonoBehaviour {

    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Opens the developer listing page outside the game.
	/// </summary>
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio"); 
   
	}



	/// <summary>
	/// Opens this app's own store page for rating.
	/// </summary>
	public void rate_us()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargoapp"); 

	}
}
