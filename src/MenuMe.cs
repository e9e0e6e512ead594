/*
 * Routes the menu character's collisions by the tag of the object hit. Gate tags set GameVar.mGate
 * and load DesertScene, other tags open Android dialogs identified by an id string, and
 * heartbottle restores HP. OnControllerColliderHit fires on every frame of contact, so two flags
 * debounce it. DIALOG_FLAG blocks new dialogs until DialogTime clears it after 3 s, and FLAG
 * blocks another HP use until FlagTime clears it after 5 s. Dialogs only appear when
 * GameVar.ANDROID is set, but the cooldowns still start.
 */
using UnityEngine;
using System.Collections;
using LitJson;

// 메인메뉴에서 캐릭터가 섬으로 이동
public class MenuMe : MonoBehaviour {
	
	public AudioClip audioClipPowerUp;
	public GameObject effectEnergyUp;
	bool FLAG = false;
	bool DIALOG_FLAG = false;
    public GameObject popup;

	void Start () {
	}
		
	void OnControllerColliderHit (ControllerColliderHit col){
		if(col.transform.tag=="chowon"){
			GameVar.mGate = col.transform.tag;
			Application.LoadLevel("DesertScene");
		}else if(col.transform.tag=="gwangsan"){
			// The missing-lantern warning is shown once, but entry is not blocked: the scene loads
			// either way.
			if(DIALOG_FLAG == false){
				if(GameVar.FlshItem == false && GameVar.ANDROID){
					AndroidManager.Instance.showDialogCustomOneButton ("어두움을 밝히려면 랜턴이 필요합니다.");
				}
				DIALOG_FLAG = true;
			}
				GameVar.mGate = col.transform.tag;
				Application.LoadLevel("DesertScene");
		}else if(col.transform.tag=="bomul"){
                         StartCoroutine("DayCheck");
		}else if(col.transform.tag=="dungeon"){
			if(DIALOG_FLAG == false){
				// Refusals are checked in order: a girl character first, then a missing lantern.
				// Only when both pass is the 10,000 entry cost offered.
				if(GameVar.mCharacter == "girl"){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("검투사만 입장가능합니다.");
					}
					StartCoroutine("DialogTime");
				} else if(GameVar.FlshItem == false){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("랜턴은 필수입니다.");
					}
					StartCoroutine("DialogTime");
				} else {
					if(GameVar.ANDROID){
						AndroidManager.Instance.showChoiceDialog ("던전 입장에는 10,000 던전머니가 소요됩니다. \n입장하시겠습니까?.", "8");
					}
					StartCoroutine("DialogTime");
				}
				DIALOG_FLAG = true;
			}
		}else if(col.transform.tag == "store"){

            
		}else if(col.transform.tag=="battle"){
			if(DIALOG_FLAG == false){
				if(GameVar.mCharacter == "girl"){
                    Debug.Log("1");
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("검투사만 입장가능합니다.");
					}
					StartCoroutine("DialogTime");
				} else{
					if(GameVar.ANDROID){
						AndroidManager.Instance.showChoiceDialog ("배틀 입장에는 2루비가 소요됩니다. \n입장하시겠습니까?.", "9");
					}
					StartCoroutine("DialogTime");
				}
				DIALOG_FLAG = true;
			}
		}else if(col.transform.tag=="heartbottle"){
			// Needs at least one charge and no use in the last 5 s. It consumes a charge, updates
			// HP, starts the floating message and saves.
			if(GameVar.HPChargeNum > 0 && FLAG == false){
				if(GameVar.HPChargeNum >0){
					audio.PlayOneShot(audioClipPowerUp);
					GameVar.HPChargeNum--;
			    
					Instantiate(effectEnergyUp, transform.position, Quaternion.identity);
				    	GameVar.UpdateMyHP("HeartBottle");
				    	GameObject.Find("UIContainer").GetComponent<UpcomingText>().setDuration();
					FLAG = true;
					GameVar.Save();
				    	StartCoroutine("FlagTime");
				} else{
				    	GameObject.Find("UIContainer").GetComponent<UpcomingText>().setDuration();
					FLAG = true;
				    	StartCoroutine("FlagTime");
				}
			}
		}else if(col.transform.tag=="bossdoor"){
			if(DIALOG_FLAG == false){
				// Checks run in order: key, awakening level 50, pill, 60 rubies. Only the first
				// failure is reported, and the 60-ruby choice appears only when all pass.
				if(GameVar.KeyItem == false){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("던전 키를 소지해야 문을 열 수 있습니다.\n던전키는 던전에서 찾을 수 있습니다.");
					}
				StartCoroutine("DialogTime");
				} else if(GameVar.mGaksung < 50){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("각성단계가 50이상인 검투사만 입장가능 합니다.");
					}
				StartCoroutine("DialogTime");
				} else if(GameVar.PillItem == false){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("치료약이 없으면 주술에걸린 엘리스언니에게\n개죽음만 당할 뿐입니다.\n상점에서 치료약을 구입하고 오세요.");
					}
				StartCoroutine("DialogTime");
				} else if(GameVar.mRubi < 60){
					if(GameVar.ANDROID){
						AndroidManager.Instance.showDialogCustomOneButton ("60루비이상을 지불할수 있어야\n입장가능 합니다..");
					}
				StartCoroutine("DialogTime");
				} else {
					if(GameVar.ANDROID){
						AndroidManager.Instance.showChoiceDialog("최종미션 입장에는 60루비가 소요됩니다. \n입장하시겠습니까?.", "10");
					}
				StartCoroutine("DialogTime");
				}
				DIALOG_FLAG = true;
			}
		}
	}

    /// <summary>
    /// Asks Android whether automatic network time is on, then waits 0.2 s before reading
    /// NetWorkAutoTime.
    /// </summary>
    IEnumerator DayCheck(){
        AndroidManager.Instance.isNetWorkTimeAuto();		//핸드폰 설정의 날짜 및 시간 >> 날짜 및 시간 자동 설정 체크 상태여부확인.

        yield return new WaitForSeconds(0.2f);

        if (AndroidManager.Instance.NetWorkAutoTime == false) {
            popup.SetActive(true);
            popup.SendMessage("SetText", "핸드폰 설정의 날짜및시간 안의\n시간자동설정이 체크되어야 입장할수 있습니다.");
        }else if(DIALOG_FLAG == false){
            // Entry is allowed once per UTC day. The formatted date is compared with the one saved
            // at the last entry, and the default "0" never matches. The new date is saved before
            // loading, so a second visit that day is refused.
            if(System.DateTime.UtcNow.ToString("dd MMMM, yyyy") == PlayerPrefs.GetString("EventDay", "0")){
                if(GameVar.ANDROID){
                    AndroidManager.Instance.showDialogCustomOneButton ("하루에 한번만 입장 가능합니다.");
                }
                StartCoroutine("DialogTime");
            } else {
                PlayerPrefs.SetString("EventDay", System.DateTime.UtcNow.ToString("dd MMMM, yyyy"));
                GameVar.mGate = "bomul";
                Application.LoadLevel("DesertScene");
            }
            DIALOG_FLAG = true;
        }
    }

	IEnumerator FlagTime(){
		yield return new WaitForSeconds(5f);
		FLAG = false;
	}
	
	IEnumerator DialogTime(){
		yield return new WaitForSeconds(3f);
		DIALOG_FLAG = false;
	}

}
