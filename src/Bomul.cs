using UnityEngine;

/// <summary>
/// Treasure chest: the first time a Player-tagged collider enters its trigger, it plays its open
/// animation and sound, grants one random reward into GameVar and shows it in the shared message
/// popup. OPEN is set after the reward, so later entries do nothing.
/// </summary>
public class Bomul : MonoBehaviour {

	GameObject Messagepop;
	bool OPEN;

	public AudioClip audioClipGain;

	void Start () {

		gameObject.animation["Bomul_open"].wrapMode = WrapMode.Once;
		Messagepop = GameObject.Find("messagepap");

	}
	
	void OnTriggerEnter (  Collider  col  )   
	{ 
		if(col.gameObject.tag=="Player"){
			if(!OPEN){
				gameObject.animation.Play("Bomul_open");
				audio.PlayOneShot(audioClipGain);
				
				// Random.Range with ints returns 0 to 19, each with a 1 in 20 chance. Rubies +2 on
				// 5, 8 and 15 (15%); rubies +3 on 16 (5%); battery refill on 6 and 7 (10%); 1,000
				// money on 9 to 13 (25%); one bomb on 14 and 17 (10%); 10 experience on the other
				// seven values (35%).
				switch(Random.Range(0, 20)){
					
				case 5:
					// The popup is enabled before the text is sent. Its enable timer waits 0.15 s
					// and fills in the area name only when the text is still empty, so this reward
					// text stays.
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","루비 2개 획득.");
					GameVar.mRubi = GameVar.mRubi + 2;
					break;
					
				case 6:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","충전소 배터리 가득 충전.");
					// Sets the charge count to 20 rather than adding to it.
					GameVar.HPChargeNum = 20;
					break;
				
				case 7:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","충전소 배터리 가득 충전.");
					GameVar.HPChargeNum = 20;
					break;
					
				case 8:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","루비 2개 획득.");
					GameVar.mRubi = GameVar.mRubi + 2;
					break;
					
				case 9:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","던전머니 1,000 획득.");
					GameVar.mMoney = GameVar.mMoney + 1000;
					break;
					
				case 10:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","던전머니 1,000 획득.");
					GameVar.mMoney = GameVar.mMoney + 1000;
					break;
					
				case 11:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","던전머니 1,000 획득.");
					GameVar.mMoney = GameVar.mMoney + 1000;
					break;
					
				case 12:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","던전머니 1,000 획득.");
					GameVar.mMoney = GameVar.mMoney + 1000;
					break;
					
				case 13:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","던전머니 1,000 획득.");
					GameVar.mMoney = GameVar.mMoney + 1000;
					break;
					
				case 14:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","스윕밤 1개 획득.");
					++GameVar.BombItem;
					break;
					
				case 15:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","루비 2개 획득.");
					GameVar.mRubi = GameVar.mRubi + 2;
					break;
					
				case 16:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","루비 3개 획득.");
					GameVar.mRubi = GameVar.mRubi + 3;
					break;
					
				case 17:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","스윕밤 1개 획득.");
					++GameVar.BombItem;
					break;
					
				default:
					Messagepop.SetActive(true);
					Messagepop.SendMessage("SetText","경험치 10 향상.");
					GameVar.mCharacterLevelPercent = GameVar.mCharacterLevelPercent + 10;
					break;
				
				}
				
				
				OPEN = true;
			}
		}
	}

}
