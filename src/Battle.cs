/*
 * Runs the automatic punch battle scene. Start resets both HP values to 500 and starts Searching,
 * which shows matchmaking messages for about 10.5 seconds, slides the Ready popup in and then
 * starts ReadyTimer. Three seconds later ReadyTimer sets START and starts both attack loops; only
 * after that does bomb do anything. The character scripts apply damage through GameVar.BattleMYHP
 * and GameVar.BattleOtherHP, which OnGUI reads every frame to draw the two bars, and Escape
 * returns to the menu scene at any time.
 */
using UnityEngine;
using System.Collections;
using System;

using System.Collections.Generic;


using LitJson;



public class Battle : MonoBehaviour {
	
	public Texture PunchButton;/*펀치버튼*/
	
	public Texture EnergyBarTexture;/*나의 HP바*/
	public Texture EnergyOtherBarTexture;/*상대방 HP바*/
	public Texture EnergyBlankTexture;/*빈공간*/
	public Texture EnergyBackTexture;/*바코드 뒷 배경.*/
	
	public GameObject Ready;/*레디 팝업*/
	
	public GameObject MyCharacter;/*나의 케릭터*/
	public GameObject OtherCharacter;/*상대방 케릭터*/
	
	public GameObject effectBomb;/*폭탄이펙트*/
	/// <summary>
	/// Bomb effects spawn at my character's x and z at a fixed height, captured once in Start.
	/// </summary>
	private Vector3 bombPosition;
	
	private GUIStyle myStyle;/*폰트설정*/
	public Font myFont;/*폰트 원본*/
	private int myFontSize;
	
	public AudioClip audioClipBomb;
	
	/// <summary>
	/// False until ReadyTimer finishes, so bomb is ignored during matchmaking and the Ready popup.
	/// </summary>
	private bool START;
	
	public tk2dTextMesh bomb_txt; 
	public TextMesh txt;
	public TextMesh myinfo_txt;
	public TextMesh otherinfo_txt;
	
	// Use this for initialization
	void Start () {
	
		START = false;
		
		bombPosition = new Vector3(MyCharacter.transform.position.x, 0.561486f,MyCharacter.transform.position.z);
		
		
		SetFont();
		
		GameVar.BattleMYHP = 500;
		GameVar.BattleOtherHP = 500;
		myinfo_txt.text = string.Empty;
		otherinfo_txt.text = string.Empty;
		bomb_txt.text = string.Empty + GameVar.BombItem;
		
		
		StartCoroutine("Searching");
	
	}
	
	void LateUpdate(){
		
		if(Input.GetKey(KeyCode.Escape)){
			GameVar.mGate = "menu";
			Application.LoadLevel("MenuScene");
		}		
	}
	
	public void bomb(){
		
		if(!START) return;
		
		// A bomb is spent only when the count is above zero, and the label is refreshed from the
		// decremented count.
		if(GameVar.BombItem > 0){
			
			audio.PlayOneShot(audioClipBomb);
			Instantiate(effectBomb, bombPosition, Quaternion.identity);
			--GameVar.BombItem;
			
			bomb_txt.text = string.Empty + GameVar.BombItem;
			
			if(OtherCharacter != null){
				OtherCharacter.gameObject.SendMessage("AttackedBomb",0.01f);
			}
			
		}
		
	}
	
	void OnGUI(){
		// Positions are laid out for 1920x1080 and scaled to the screen. The HP bar uses the HP
		// value where the blank uses 500, so full HP covers the blank exactly; on a 1920-wide
		// screen, 250 HP draws 250 pixels, half the bar.
		GUI.DrawTexture(new Rect(Screen.width  * 320/1920,  Screen.height * 90/1080,  Screen.width * 500/1920, Screen.height * 55/1080),EnergyBlankTexture);
		GUI.DrawTexture(new Rect(Screen.width  * 320/1920,  Screen.height * 90/1080,  Screen.width * GameVar.BattleMYHP/1920,  Screen.height * 55/1080),EnergyBarTexture);
	
		GUI.DrawTexture(new Rect(Screen.width  * 1050 /1920,  Screen.height * 90/1080,  Screen.width * 500/1920, Screen.height * 55/1080),EnergyBlankTexture);
		GUI.DrawTexture(new Rect(Screen.width  * 1050/1920,  Screen.height * 90/1080,  Screen.width * GameVar.BattleOtherHP/1920,  Screen.height * 55/1080),EnergyOtherBarTexture);
		
	}
	
	IEnumerator Searching() {
		
		txt.text = "상대방 유저를 찾는중입니다...";
		
		yield return new WaitForSeconds(4.0f);
		
		txt.text = "상대방 유저 캐릭터를 가져오는중입니다...";
		
		yield return new WaitForSeconds(2.0f);
		
		txt.text = "유저 매칭 완료. 곧 자동 전투를 시작합니다.\n공격 스피드 레벨이 높을수록 유리합니다.\n상대방 스피드레벨 : 비공개";
		
		yield return new WaitForSeconds(4.5f);
		
		txt.text = string.Empty;
		
		iTween.MoveBy(Ready, iTween.Hash("x" ,-3.7 , "easeType" , "easeInOutExpo" , "loopType" , "none" , "delay" , .1));
		
		StartCoroutine("ReadyTimer");
		
	}
	
	IEnumerator ReadyTimer() {
		
		yield return new WaitForSeconds(3.0f);
		
		Ready.SetActive(false);
		
		START = true;
		
		// My attack speed grows with the punch speed level, using the same formula as the
		// opponent's random level below.
		if(!MyCharacter.animation.IsPlaying("attack_D")){
			MyCharacter.animation["attack_D"].speed = 1.0f + ((GameVar.mPunchSpeedLevel * 1)/10);
			MyCharacter.animation.Play("attack_D");
		}
		
		// Random.Range with ints returns 1 to 50, and integer division by 10 gives 0 to 5, so the
		// speed is 1.0 to 6.0; for example 37 gives 3 and a speed of 4.0.
		OtherCharacter.animation["attack_D"].speed = 1.0f + ((UnityEngine.Random.Range(1, 51) * 1)/10);
		OtherCharacter.animation.Play("attack_D");
		
		myinfo_txt.text = "나\n공격스피드레벨(sp) " + GameVar.mPunchSpeedLevel;
		otherinfo_txt.text = "상대방\n공격스피드레벨(sp) 비공개";
		
		
	}
	
	public void SetFont(){
		
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;  
		myStyle.font = myFont;
		
		int dpi = (int) Screen.dpi;
		
		// The font size comes from the screen DPI and a base size of 50.
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 50);
		
		myStyle.fontSize = myFontSize;
		
	}
	
}
