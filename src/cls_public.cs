/*
 * Holds the score service endpoints and the calls into the Android activity. The URL strings are
 * built once, when the type is initialized, from prefix and score_id, and callers append a page
 * number or mark. Each Android method gets the current activity through UnityPlayer and calls a
 * named Java method on it; on other platforms it does nothing or returns an empty string. The
 * medal names are exposed as instance properties.
 */
using UnityEngine;

public class cls_public : MonoBehaviour {
	/// <summary>
	/// Static initializers run once in textual order, so changing score_id later does not update
	/// the URLs built from it below.
	/// </summary>
	public static string score_id = "404";

	public static string  prefix = "http://score.example:8089/sc/";
	public static string urlUpScore = prefix + "score.jsp?";
	public static string urlEditName = prefix + "editName.jsp";
	/// <summary>
	/// Ends with "page=", and callers append the page number.
	/// </summary>
	public static string urlTopPlayer = prefix + "GetDC?game_id=" + score_id + "&page=";
	public static string urlgetScore = prefix + "getDiem?game_id=" + score_id + "&mark=";

	private string _top_one = "medal_one", _top_two = "medal_two" ,_top_three = "medal_three";

	public string Top_three
	{
		get { return _top_three;}
		set { _top_three = value;}
	}
	
	public string Top_two
	{
		get { return _top_two;}
		set { _top_two = value;}
	}
	
	public string Top_one
	{
		get { return _top_one;}
		set { _top_one = value;}
	}
	/// <summary>
	/// Works only if the activity defines showDialogGame; otherwise the Java call fails at run
	/// time.
	/// </summary>
	public static void ExitGame()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass myAD = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = myAD.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showDialogGame");
		}
		
	}
	
	public static void ShowAdmodFull()
	{
		if (Application.platform == RuntimePlatform.Android) {
			print ("abc");
			AndroidJavaClass myAD = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = myAD.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showFullAdsNormal");
		}
	}

	/// <summary>
	/// Returns an empty string on any platform other than Android.
	/// </summary>
	public static string getEmail()
	{
		string email = string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass myAD = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = myAD.GetStatic<AndroidJavaObject>("currentActivity");
			email = activity.Call<string>("getEmail");
		}
		return email;
	}

	public static string getName()
	{
		string txt = string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass myAD = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = myAD.GetStatic<AndroidJavaObject>("currentActivity");
			txt = activity.Call<string>("getName");
		}
		return txt;
	}
}
