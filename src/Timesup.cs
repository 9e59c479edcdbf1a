using UnityEngine;

/// <summary>
/// Times-up window. Awake hands ShowTimesup to GameGUI through SHOW_TIMESUP.
/// </summary>
public class Timesup : MonoBehaviour {
	
	public GameObject timesupWin;
	
	public static TimesupHandler SHOW_TIMESUP;
	
	void Awake () {
		SHOW_TIMESUP = new TimesupHandler(ShowTimesup);
	}
	
	void ShowTimesup () {
		NGUITools.SetActive(timesupWin, true);
	}
}
