/*
 * Confirmation popup for shop purchases and scene entries. A caller sends SetText and SetSort, and
 * yes reads the sort code, "1" to "12", to pick an action. Each purchase checks all its costs
 * first and deducts only when every check passes; otherwise it shows a shortage message in
 * Messagepop. Every path hides the inner panel and then saves GameVar.
 */
using UnityEngine;

public class CtrYesNoPop : MonoBehaviour {
	
	public GameObject Messagepop;
	private Menu aMenu;
	
	public TextMesh txt;
	/// <summary>
	/// Empty until SetSort is called; an empty or unknown code runs no branch but still saves.
	/// </summary>
	private string sort = string.Empty;
	
	void Start () {
		// Needs an object tagged menu_manager with a Menu component in the scene; it refreshes the
		// displayed info after some purchases.
		aMenu = GameObject.FindGameObjectWithTag("menu_manager").GetComponent<Menu>();
	}
	
	void SetText(string s){
		txt.text = s;
	}
	
	void SetSort(string s){
		sort = s;
	}
	
	public void yes(){
		
		transform.FindChild("inner").gameObject.SetActive(false);
		
		//랜턴
		if(sort == "1"){
			
			// Lantern costs 10,000 money and 5 rubies.
			if(GameVar.mMoney >= 10000 && GameVar.mRubi >= 5){
				GameVar.FlshItem = true;
				GameVar.mMoney -= 10000;
				GameVar.mRubi -= 5;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
				
				aMenu.refreshInfo();
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","자본이 부족합니다.");
				
			}
			
			//곡깡이
		}else if(sort == "2"){
			
			if(GameVar.mMoney >= 30000 && GameVar.mRubi >= 10){
				GameVar.GokkangItem = true;
				GameVar.mMoney -= 30000;
				GameVar.mRubi -= 10;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
				
				aMenu.refreshInfo();
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","자본이 부족합니다.");
				
			}
			
			//검투사
		}else if(sort == "3"){
			
			// Gladiator also requires at least 50 experience, which is checked but not spent. The
			// camera follow is told to switch together with GameVar.
			if(GameVar.mMoney >= 60000 && GameVar.mRubi >= 15 && GameVar.mCharacterLevelPercent >= 50 ){
				GameVar.ChangeCharacter();
				GameObject.Find("Main Camera").GetComponent<CNCameraFollow>().ChangeCharacter();
				GameVar.mMoney -= 60000;
				GameVar.mRubi -= 15;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","자본 또는 경험치가 부족합니다.");
				
			}
			
			//배터리
		}else if(sort == "4"){
			if(GameVar.mMoney >= 8000 && GameVar.mRubi >= 1){
				// Battery adds 20 charges, whereas a chest reward sets the count to 20.
				GameVar.HPChargeNum += 20;
				GameVar.mMoney -= 8000;
				GameVar.mRubi -= 1;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","자본이 부족합니다.");
			}
			
			//알약
		}else if(sort == "5"){
			if(GameVar.mMoney >= 100000){
				GameVar.PillItem = true;
				GameVar.mMoney -= 100000;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
				aMenu.refreshInfo();
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","던전머니가 부족합니다.");
			}
			
			//루비
		}else if(sort == "6"){
			// Exchange: 15,000 money buys one ruby.
			if(GameVar.mMoney >= 15000){
				GameVar.mRubi += 1;
				GameVar.mMoney -= 15000;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","던전머니가 부족합니다.");
			}
			
			//스윕밤
		}else if(sort == "7"){
			if(GameVar.mMoney >= 5000 && GameVar.mRubi >= 1){
				GameVar.BombItem += 10;
				GameVar.mMoney -= 5000;
				GameVar.mRubi -= 1;
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","구입하였습니다");
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","자본이 부족합니다.");
			}
			
			//던전입장
		}else if(sort == "8"){
			
			// Dungeon entry loads DesertScene with mGate set to "dungeon", the same gate value
			// that the entry message and Const use for this area.
			if(GameVar.mMoney >= 10000 && GameVar.mCharacterLevelPercent >= 150){
				GameVar.mMoney -= 10000;
				GameVar.mGate = "dungeon";
				Application.LoadLevel("DesertScene");
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","던전머니가 또는 경험치가 부족합니다.");
			}
			
			//배틀입장
		}else if(sort == "9"){
			
			// Battle entry costs 2 rubies and needs at least 100 experience.
			if(GameVar.mRubi >= 2 && GameVar.mCharacterLevelPercent >= 100){
				GameVar.mRubi -= 2;
				GameVar.mGate = "battle";
				Application.LoadLevel("BattleScene");
				
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","루비 또는 경험치가 부족합니다.");
			}
			
		
			//보스입장
		}else if(sort == "10"){
			if(GameVar.mRubi >= 60){
				GameVar.mRubi -= 60;
				// Opens the boss door through the Menu on UIContainer, not the one cached in
				// aMenu.
				GameObject.Find("UIContainer").GetComponent<Menu>().SetBossDoor(false);
			}else{
				Messagepop.SetActive(true);
				Messagepop.SendMessage("SetText","루비가 부족합니다.");
			}
			
		}else if(sort == "11"){ //배틀실패 이벤트보상 500
			// Codes 11 and 12 are the ones MyCharac and OtherCharac pass to showChoiceDialog on
			// defeat and victory. Both pay the reward without checks and return to the menu.
			GameVar.mMoney += 500; 
			GameVar.mGate = "menu";
			Application.LoadLevel("MenuScene");
		}else if(sort == "12"){ //배틀성공 1각성상승 이벤트보상 5000
			GameVar.mMoney += 5000; 
			++GameVar.mGaksung;
			GameVar.mGate = "menu";
			Application.LoadLevel("MenuScene");
		}
		
		// Runs after every branch, including failed purchases and the scene loads above.
		GameVar.Save();
	}
	
	public void no(){
		transform.FindChild("inner").gameObject.SetActive(false);
	}
	
}
