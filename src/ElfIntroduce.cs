/*
 * Removes A once this trigger has fired, in later sessions too through the PlayerPrefs key meet,
 * and sends AlicePop game or ending depending on GameVar.COMPLETE.
 */
using UnityEngine;

// 이벤트 지점 엘리스에 도착하면 발동프리팹과 충돌하는 스크립트
public class ElfIntroduce : MonoBehaviour{
	public GameObject AlicePop;
	public GameObject A;
	
	void Start () {
		if(PlayerPrefs.GetInt("meet", 0) != 0){
			Destroy(A);
		}
	}
	
	void OnTriggerEnter(Collider c){
		
		if(c.CompareTag("Player")){
			PlayerPrefs.SetInt("meet", 1);
			Destroy(A);
			AlicePop.SetActive(true);
			if(GameVar.COMPLETE == false){
				AlicePop.SendMessage ("game");
			} else{
				AlicePop.SendMessage ("ending");
			}
		}
	}
}
