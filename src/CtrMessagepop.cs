/*
 * Timed message popup. Each enable starts timer, which after 0.15 s shows an area-entry message
 * for GameVar.mGate if no text was set, then hides the popup 3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CtrMessagepop : MonoBehaviour {

	public TextMesh txt;

	void OnEnable () {
		StartCoroutine(timer ());
	}
	
	public void SetText(string s){
		txt.text = s;
	}
	
	IEnumerator timer () {
		
		yield return new WaitForSeconds (.15f);
		
		if(txt.text == string.Empty){
			if(GameVar.mGate.Equals("chowon")){
				txt.text = "초원지역 입장";
			}else if(GameVar.mGate.Equals("gwangsan")){
				txt.text = "광산지역 입장";
			}else if(GameVar.mGate.Equals("bomul")){
				txt.text = "이벤트지역 입장";
			}else if(GameVar.mGate.Equals("dungeon")){
				txt.text = "던전지역 입장";
			}
		}
		
		yield return new WaitForSeconds (3f);
		
		gameObject.SetActive(false);
	}

}
