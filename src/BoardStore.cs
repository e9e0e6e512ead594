/*
 * Shows the store's item list popup when an object tagged Player enters this trigger, passing the
 * text to the popup's SetText handler.
 */
using UnityEngine;

public class BoardStore : MonoBehaviour {
    public GameObject popup;

    void OnTriggerEnter (Collider c){
        if(c.CompareTag("Player")){
        	popup.SetActive(true);
        	popup.SendMessage("SetText", "*상점*.\n랜턴 : 광산과 던전 입장시 주변을 밝게해줌.\n곡괭이 : " +
        	"던전의 암석을 깰수 있음.\n검투사 : 여자캐릭보다 월등한 파워.\n배터리 : 충전소 배터리 \n치료약 : 엘리스 " +
        	"언니에게 주어야 함.\n루비 : 배틀구역과 던전감옥 입장시 필요.\n스윕밤 : 주변 몬스터를 한방에 파괴함.");
	    }
    }
    
}
