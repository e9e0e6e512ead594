/*
 * Drives an enemy that chases and attacks the player. Start loops the Attack_Left and Run clips
 * and takes the Player-tagged collider within 500.1 units as its target. While GO is set,
 * LateUpdate pushes the rigidbody toward the target at 1.6 units per second. Every 0.3 seconds the
 * LookAt coroutine faces the player and picks the attack or the run state. Damage is applied only
 * by the attack animation event.
 */
using UnityEngine;
using System.Collections;

public class Spider : MonoBehaviour {
	
	private Transform t;
	private bool GO;
	GameObject DetectedObject;
	public GameObject effect02;
	
	// Use this for initialization
	void Start () {
		t = transform;
		// Looping both clips keeps each playing until LookAt switches to the other, instead of
		// ending after one cycle.
		t.gameObject.animation["Attack_Left"].wrapMode = WrapMode.Loop;
		t.gameObject.animation["Run"].wrapMode = WrapMode.Loop;
		t.gameObject.animation.Play("Run");
		GO = true;
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 500.10f );
		
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				// With several Player-tagged colliders in range, the last one found wins.
				DetectedObject = col.gameObject;
			}
		}
		
		StartCoroutine(LookAt());
	}
	
	
	// Update is called once per frame
	void LateUpdate () {
		if(GO) {
			t.gameObject.rigidbody.velocity = (DetectedObject.transform.position - t.position).normalized * 1.6f;
		}
	}	
	
	public string attackMyInside(){
		string result =  string.Empty;
		
		// The 1.5-unit radius is the spider's attack reach; outside it the result stays empty.
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 1.5f );
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				result = "ATTACK_ANI_START";
				break;
			}
		}
		return result;
	}
	
	public void OnAttackSpiderAnimationEvent(){
		Instantiate( effect02 , DetectedObject.transform.position , Quaternion.identity);
		GameVar.UpdateMyHP("Spider");
	}
	
	IEnumerator LookAt(){
		while(true){
			yield return new WaitForSeconds(.3f);
			
			t.LookAt(DetectedObject.transform);
			
			if(attackMyInside() == "ATTACK_ANI_START"){
				if(!animation.IsPlaying("Attack_Left")){
					t.gameObject.animation.Play("Attack_Left");
					// While attacking, the body is kinematic and GO is false, so LateUpdate leaves
					// it in place.
					t.gameObject.rigidbody.isKinematic = true;
					GO = false;
				}
			}else{
				if(!animation.IsPlaying("Run")){
					t.gameObject.animation.Play("Run");
					t.gameObject.rigidbody.isKinematic = false;
					GO = true;
				}
			}
		}
	}
}
