/*
 * Shows a short floating HP message. setDuration turns it on for 0.7 s, while Update moves it up
 * 100 pixels per second from a quarter of the screen height. OffDuration then hides it and resets
 * the height.
 */
using UnityEngine;
using System.Collections;

public class UpcomingText : MonoBehaviour {
    private GUIStyle myStyle;
	public Font myFont;
	private int myFontSize;
	private float targY;
	private bool duration;

	void Start () {
	    myStyle = new GUIStyle();
       	    myStyle.normal.textColor = Color.white;
	    myStyle.font = myFont;
    	    int Dpi = (int)(Screen.dpi);
    	    myFontSize = DisplayMetricsUtil.setFontSizeForResolution(Dpi,60);
            myStyle.fontSize = myFontSize;
        
	    duration = false;
	    targY = Screen.height * 1 / 4;
	}
	void OnGUI(){
	    if(duration){
		if(GameVar.HPChargeNum >= 0){
			// Sizes use a 1920x1080 reference, so the label starts at about 52% of the screen
			// width. A negative charge count shows the depleted message instead.
			GUI.Label(new Rect(Screen.width * 1000 / 1920, targY-2f, Screen.width * 1200 / 1920, Screen.height * 500 / 1080), "++ HP 충전됨 (" + GameVar.HPChargeNum + "번 남음)++", myStyle);
		} else {
			GUI.Label(new Rect(Screen.width * 1000 / 1920, targY-2f, Screen.width * 1200 / 1920, Screen.height * 500 / 1080), "++ 고갈되었습니다. 배터리를 교체 해주세요++", myStyle);
		}
	    }
	}
	void Update () {
		if(duration){
		    targY -= Time.deltaTime * 100;
		}
	}

	public void setDuration(){
		duration = true;
		StartCoroutine("OffDuration");
	}
	public IEnumerator OffDuration(){
		yield return new WaitForSeconds(0.7f);
		duration = false;
		targY = Screen.height * 1 / 4;
	}
}
