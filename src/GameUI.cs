/*
 * Drives the in-game HUD. Every LateUpdate copies money, rubi count and HP from GameVar into three
 * text meshes. In the bomul gate it also draws a 60-second countdown that returns to the menu
 * scene when it reaches zero.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour {


	private GUIStyle myStyle;
	
	public Font myFont;
	private int myFontSize;
	private int myFontSize01;
	private int myFontSize02;
	
	private int time = 60;
	
	public tk2dTextMesh money, bosuk, hp;
	
	void Start () {
		
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.font = myFont;
		
		int dpi = (int) Screen.dpi;
		
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 50);
		myFontSize01 = DisplayMetricsUtil.setFontSizeForResolution(dpi, 53);
		myFontSize02 = DisplayMetricsUtil.setFontSizeForResolution(dpi, 90);
		
		myStyle.fontSize = myFontSize;
		
		if(GameVar.mGate == "bomul"){
			StartCoroutine(startCount());
		}
	}
	
	void LateUpdate () {
		// Format n0 rounds to no decimals and groups thousands, so 12345.6 shows as 12,346 in a
		// culture that uses commas.
		money.text = string.Empty+GameVar.mMoney.ToString("n0");
		bosuk.text = string.Empty+GameVar.mRubi;
		hp.text = string.Empty+GameVar.mHP;
	}
	
	void OnGUI () {
		// The style is reset on every call because the bomul branch enlarges the font size.
		myStyle.normal.textColor = Color.white; 
		myStyle.fontSize = myFontSize;
		
		if(GameVar.mGate == "bomul"){
			myStyle.fontSize = myFontSize02;
			GUI.Label(new Rect((Screen.width*960/1920),Screen.height*50/1080,Screen.width*240/1920,Screen.height*300/1080), string.Empty+time, myStyle);
		}
	}
	
	IEnumerator startCount(){
		do {
			yield return new WaitForSeconds (1.0f);
			time--;
			// At zero the gate is set to menu before the scene loads, so the next scene sees the
			// menu gate.
			if(time==0){
				GameVar.mGate = "menu";
				Application.LoadLevel("MenuScene");
			}
		} while (time > -1);
		
		
	}
}
