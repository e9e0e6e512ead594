/*
 * Drives an enemy that chases and punches the player. Start takes the Player-tagged collider
 * within 500.1 units as its target. While GO is set, LateUpdate pushes the rigidbody toward that
 * target at 1.4 units per second. Every 0.3 seconds the LookAt coroutine turns to face the player
 * and switches between punching, which is kinematic with GO cleared, and walking. Damage comes
 * only from the punch animation event.
 */
using UnityEngine;
using System.Collections;

public class Goblin : MonoBehaviour {
	
	private Transform t;
	private bool GO;
	GameObject DetectedObject;
	public GameObject effect02;
	
	// Use this for initialization
	void Start () {
		t = transform;
		t.gameObject.animation.Play("Walk");
		GO = true;
		// If several Player-tagged colliders fall inside the sphere, the last one in the returned
		// array becomes the target.
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 500.10f );
		
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				DetectedObject = col.gameObject;
			}
		}
		
		StartCoroutine(LookAt());
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(GO) {
			t.gameObject.rigidbody.velocity = (DetectedObject.transform.position - t.position).normalized * 1.4f;
		}
	}	
	
	public string attackMyInside(){
		string result =  string.Empty;
		
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 1.8f );
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				result = "ATTACK_ANI_START";
				break;
			}
		}
		return result;
	}
	
	public void OnAttackGoblinAnimationEvent(){
		Instantiate( effect02 , DetectedObject.transform.position , Quaternion.identity);
		GameVar.UpdateMyHP("Goblin");
	}
	
	IEnumerator LookAt(){
		while(true){
			yield return new WaitForSeconds(.3f);
			
			t.LookAt(DetectedObject.transform);
			
			// An empty string means no Player collider lies within 1.8 units; only the
			// ATTACK_ANI_START sentinel starts the punch.
			if(attackMyInside() == "ATTACK_ANI_START"){
				if(!animation.IsPlaying("Attack_Punch")){
					t.gameObject.animation.Play("Attack_Punch");
					// Making the body kinematic and clearing GO stops LateUpdate's velocity
					// writes, so the goblin stands still while punching.
					t.gameObject.rigidbody.isKinematic = true;
					GO = false;
				}
			}else{
				if(!animation.IsPlaying("Walk")){
					t.gameObject.animation.Play("Walk");
					t.gameObject.rigidbody.isKinematic = false;
					GO = true;
				}
			}
		}
	}
}
