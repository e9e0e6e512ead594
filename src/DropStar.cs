/*
 * Handles a spawned star's impact: any collision plays a sound and an effect and destroys the star
 * 0.4 seconds later, and hitting the Player costs DropStarPower HP.
 */
using UnityEngine;
using System.Collections;

public class DropStar : MonoBehaviour {
	
	public GameObject effectDestroy;
	public AudioClip audioClipDestroy;
	
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision other) {
		audio.PlayOneShot(audioClipDestroy);
		Instantiate(effectDestroy,transform.position,Quaternion.identity);
		StartCoroutine("DestroyTimer");
		if(other.transform.tag == "Player"){
			GameVar.UpdateMyHP("DropStar");
		}
	}
	
	IEnumerator DestroyTimer(){
		yield return new WaitForSeconds(0.4f);
		Destroy(transform.gameObject);
	}
}
