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
		
		// The meet flag is set for any collider, not only the player, so Start destroys A on every
		// later load.
		PlayerPrefs.SetInt("meet", 1);
		
		Destroy(A);
		
		if(c.CompareTag("Player")){
			AlicePop.SetActive(true);
			if(GameVar.COMPLETE == false){
				AlicePop.SendMessage ("game");
			} else{
				AlicePop.SendMessage ("ending");
			}
		}
	}
}
