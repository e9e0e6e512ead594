using UnityEngine;

/// <summary>
/// Village UI on UIContainer (tag menu_manager): shows the items the player holds, opens the prison
/// door, and opens the exit popup on the phone's back key.
/// </summary>
public class Menu : MonoBehaviour {

	public GameObject LightItem;/*랜턴 소지표시*/
	public GameObject GokkangItem;/*곡괭이 소지표시*/
	public GameObject PillItem;/*치료약 소지표시*/
	public GameObject BossDoor;/*던전감옥 문*/
	public GameObject ExitPop;/*종료 팝업*/

	void Start () {
		refreshInfo();
	}

	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			ExitPop.SetActive(true);
		}
	}

	public void refreshInfo(){
		LightItem.SetActive(GameVar.FlshItem);
		GokkangItem.SetActive(GameVar.GokkangItem);
		PillItem.SetActive(GameVar.PillItem);
	}

	public void SetBossDoor(bool value){
		BossDoor.SetActive(value);
	}
}
