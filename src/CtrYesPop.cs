/*
 * Single-button popup: yes only hides the inner panel, and SetSort parses its text with int.Parse,
 * which throws on non-numeric input.
 */
using UnityEngine;

public class CtrYesPop : MonoBehaviour {
	
	public TextMesh txt;
	private int sort;
	
	void SetText(string s){
		txt.text = s;
	}
	
	void SetSort(string s){
		sort = int.Parse(s);
	}
	
	public void yes(){
		transform.FindChild("inner").gameObject.SetActive(false);
	}
}
