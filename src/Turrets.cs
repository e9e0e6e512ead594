/*
 * Makes a turret track and fire at the player. Each frame LateUpdate searches a 30.1-unit sphere,
 * aims at the first Player-tagged collider and sets COROUTINE_FLAG. Every 3.3 seconds the Shoot
 * coroutine reads that flag and, if set, plays the shoot animation and launches a bullet from
 * spPoint with a forward force of 650.
 */
using UnityEngine;
using System.Collections;

public class Turrets : MonoBehaviour {
	
	private Transform t;
	GameObject DetectedObject;
	GameObject shot;
	public GameObject bullet;
	public GameObject spPoint;
	bool COROUTINE_FLAG;
	// Use this for initialization
	void Start () {
		t = transform;
		StartCoroutine(Shoot());
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(CheckCloseDistance()){
			COROUTINE_FLAG = true;
			t.LookAt(DetectedObject.transform);
		}else{
			// Clearing the flag when the player leaves range makes the next Shoot tick skip
			// firing; DetectedObject keeps its old value.
			COROUTINE_FLAG = false;
		}
	}	
	
	bool CheckCloseDistance(){
		bool result = false;
		
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 30.10f );
		
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				DetectedObject = col.gameObject;
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	IEnumerator Shoot(){
		while(true){
			// Firing is polled on this fixed interval, so a shot comes up to 3.3 seconds after the
			// player enters range.
			yield return new WaitForSeconds(3.3f);
			
			if(COROUTINE_FLAG){
				t.gameObject.animation.Play("Shoot_Turret");
				shot = Instantiate (bullet, spPoint.transform.position, spPoint.transform.rotation) as GameObject;
				shot.rigidbody.AddForce (spPoint.transform.forward*650);
			}
		}
	}
}
