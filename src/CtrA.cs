/*
 * Blinks its own GameObject by toggling it active every 0.5 s, starting after 0.3 s.
 */
using UnityEngine;

public class CtrA : MonoBehaviour {

	void Start () {
		InvokeRepeating("Blink", .30f, .50f);
	}
	
	void Blink(){
		gameObject.SetActive(!gameObject.activeSelf);
	}

}
