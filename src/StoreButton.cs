/*
 * Turns touches on store items into purchase prompts. For each touch that begins this frame, it
 * casts a ray up to 100 units from camera MC and branches on the tag of the collider hit. For each
 * item it hides the store display through the CtrStore found by the store tag at Start and plays
 * the button sound. On Android it then opens a choice dialog whose id string, from 1 to 6,
 * identifies the item. The bomb item shows an in-game popup instead.
 */
using UnityEngine;

// 매장에서 캐릭터가 아이템 터치로 구매하기
public class StoreButton : MonoBehaviour {
    CtrStore aCtrStore;
    public AudioClip audioClipBtn;
    public Camera MC;
    public GameObject popup;

	void Start () {
        aCtrStore = GameObject.FindGameObjectWithTag("store").GetComponent<CtrStore>();
	}

	void LateUpdate(){
		// Several touches that begin in the same frame are each handled, so each can open its own
		// prompt.
		for(int i=0; i<Input.touchCount ; i++){
			Touch touch = Input.GetTouch (i);
			if(touch.phase == TouchPhase.Began){
				Ray ray = MC.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100f)){
				    if(hit.transform.tag == "torchitem"){
						// HideStuff also pauses CtrStore's proximity check for 5 s, so the items
						// stay hidden behind the dialog.
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("어두운 장소를 밝혀주는 랜턴!\n구매하시겠습니까?\n$10,000\n루비 5개", "1");
						}
				    }else if(hit.transform.tag == "gokkangitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("던전암석을 깨기위한 필수 아이템 곡괭이!\n구매하시겠습니까?\n$30,000\n루비 10개", "2");
						}
			    		}else if(hit.transform.tag == "gumtusaitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("광산 이상의 던전 입장 필수 캐릭터 검투사!\n구매하시겠습니까?\n$60,000\n루비 15개\n경험치 50이상", "3");
						}
			    		}else if(hit.transform.tag == "betteryitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("20번사용가능한 충전소필터!\n구매하시겠습니까?\n$8,000\n루비 1개", "4");
						}
			    		}else if(hit.transform.tag == "pillitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("엘리스언니를 주술에서 풀려나게하는 물약!\n구매하시겠습니까? $100,000", "5");
						}
			    		}else if(hit.transform.tag == "rubiitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
						if(GameVar.ANDROID){
							AndroidManager.Instance.showChoiceDialog("빛나는 루비!\n구매하시겠습니까? $15,000", "6");
						}
			    		}else if(hit.transform.tag == "bombitem"){
						aCtrStore.HideStuff();
						audio.PlayOneShot(audioClipBtn);
                        popup.SetActive(true);
                        popup.SendMessage("SetText", "주변 고블린들을 한방에 물리치는 폭탄 스윕밤!\n하단의 '스윕밤받기'버튼을 터치하면 얻을수 있습니다!");
			    		}
			    }
			}
		}
	}
}
