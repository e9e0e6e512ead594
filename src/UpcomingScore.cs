/*
 * Floats a reward text of the form "+amount" up the screen. setDuration shows the label and
 * fetches its text from GameVar.OneShotGainReward. It then starts a timer that hides the label
 * after 0.7 seconds for oneshot or 3.7 seconds for destroy and resets its height. While the label
 * is shown, LateUpdate lifts it 100 pixels per second and OnGUI draws it.
 */
using UnityEngine;
using System.Collections;

public class UpcomingScore : MonoBehaviour {
	GUIStyle myStyle;
	public Font myFont;
	private int myFontSize;
	float targY;
	bool duration;
	string OneShotGainReward;
	// Use this for initialization
	void Start () {
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.font = myFont;
		int dpi = (int)Screen.dpi;
		
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 80);
		myStyle.fontSize = myFontSize;
		duration = false;
		
		OneShotGainReward = "";
		
		// Starts a quarter of the way down the screen; e.g. 1080/4 = 270.
		targY = (Screen.height/4)*1;
	}
	
	// OnGUI is called for rendering and handling GUI events.
	void OnGUI () {
		if(duration) {
			// Sizes scale from a 1920x1080 layout; e.g. on a 1280-wide screen x is 1280*1000/1920
			// = 666 after integer division.
			GUI.Label (new Rect((Screen.width*1000)/1920, targY-2, (Screen.width*1200)/1920, (Screen.height*500)/1080), "+"+OneShotGainReward, myStyle);
		}
	}
	
	void LateUpdate () {
		if(duration) {
			targY -= (Time.deltaTime * 100);
		}
	}
	
	public void setDuration(bool value, string tag, string what){
		
		duration = value;
		// Stopping both timers first makes a new reward restart the countdown rather than let an
		// older timer hide it early. targY is not reset here, so the text keeps rising from where
		// it is.
		StopCoroutine("OffDuration");
		StopCoroutine("OffDuration01");
		// Any value of what other than oneshot or destroy sets duration but starts no timer,
		// leaving the label shown.
		if(what == "oneshot") {
			OneShotGainReward = GameVar.OneShotGainReward(tag, what);
			StartCoroutine("OffDuration");
		}else if(what == "destroy") {
			OneShotGainReward = GameVar.OneShotGainReward(tag, what);
			StartCoroutine("OffDuration01");
		}
	}
	
	public IEnumerator OffDuration(){
		yield return new WaitForSeconds(0.7f);
		duration = false;
		targY = (Screen.height/4)*1;
	}
	
	public IEnumerator OffDuration01(){
		yield return new WaitForSeconds(3.7f);
		duration = false;
		targY = (Screen.height/4)*1;
	}
}
