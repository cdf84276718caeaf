// Stand-ins for the two ad networks that the scripts call: AdsManagerLhr in the levels, AdsManagerIxledex in
// the menu and teraindetector. Ads are not rebuilt: each call does nothing.
public class AdsManagerLhr {
	public static AdsManagerLhr Instace = new AdsManagerLhr();

	public void ShowInterstitial () { }
	public void ShowNativeSmallTopLeft () { }
	public void ShowNativeSmallTopRight () { }
	public void ShowNativeSmallTopCentre () { }
	public void DestroyNativeSmallTopLeft () { }
	public void DestroyNativeSmallTopRight () { }
	public void DestroyNativeSmallTopCentre () { }
	public void ShowHeyzapAdmobUnityApplovin () { }
	public void ShowUnityHeyzapAppLovinAdmob () { }
	public void ShowUnityAdmobAppLovin () { }
}

public class AdsManagerIxledex : AdsManagerLhr {
	public static new AdsManagerIxledex Instace = new AdsManagerIxledex();

	public void ShowNativeLargeTopLeft () { }
	public void ShowNativeLargeTopRight () { }
	public void DestroyNativeLargeTopLeft () { }
	public void DestroyNativeLargeTopRight () { }
	public void ShowRewardAppLovin () { }
	public void ShowAppLovin () { }
}
