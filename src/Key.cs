/*
 * A collectible dungeon key. When the Player enters its trigger it plays a sound, shows a message
 * through messagepap, sets GameVar.KeyItem and destroys itself after 0.3 seconds.
 */
using UnityEngine;

public class Key : MonoBehaviour {
	
	private GameObject Messagepop;
	public AudioClip audioClipGain;
	
	void Start () {
		Messagepop = GameObject.Find("messagepap");
	}
	
	void OnTriggerEnter (Collider col) {
	
		if(col.gameObject.tag == "Player"){
			audio.PlayOneShot(audioClipGain);
			Messagepop.SetActive(true);
			Messagepop.SendMessage("SetText" , "던전키 획득!");
			
			GameVar.KeyItem = true;
			Destroy(this.transform.gameObject,0.3f);
		}
	}
}
