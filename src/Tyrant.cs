/*
 * Drives an enemy that chases and attacks the player. Start takes the Player-tagged collider
 * within 500.1 units as its target. While GO is set, LateUpdate pushes it toward the player at 1.0
 * unit per second, the slowest of these chasers. Every 0.3 seconds the LookAt coroutine faces the
 * player and switches between walk and attack, freezing the rigidbody while attacking. Damage
 * comes only from the attack animation event.
 */
using UnityEngine;
using System.Collections;

public class Tyrant : MonoBehaviour {
	
	private Transform t;
	private bool GO;
	GameObject DetectedObject;
	public GameObject effect02;
	
	// Use this for initialization
	void Start () {
		t = transform;
		t.gameObject.animation.Play("walk_tyrant");
		GO = true;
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
			t.gameObject.rigidbody.velocity = (DetectedObject.transform.position - t.position).normalized * 1.0f;
		}
	}	
	
	public string attackMyInside(){
		string result =  string.Empty;
		
		// Attack reach is 2.2 units; inside it the sentinel ATTACK_ANI_START is returned,
		// otherwise an empty string.
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 2.2f );
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				result = "ATTACK_ANI_START";
				break;
			}
		}
		return result;
	}
	
	public void OnAttackTyrantAnimationEvent(){
		Instantiate( effect02 , DetectedObject.transform.position , Quaternion.identity);
		GameVar.UpdateMyHP("Tyrant");
	}
	
	IEnumerator LookAt(){
		while(true){
			yield return new WaitForSeconds(.3f);
			
			t.LookAt(DetectedObject.transform);
			
			if(attackMyInside() == "ATTACK_ANI_START"){
				if(!animation.IsPlaying("attack_tyrant")){
					t.gameObject.animation.Play("attack_tyrant");
					// The body becomes kinematic and GO is cleared, so LateUpdate stops setting
					// velocity during the attack.
					t.gameObject.rigidbody.isKinematic = true;
					GO = false;
				}
			}else{
				if(!animation.IsPlaying("walk_tyrant")){
					t.gameObject.animation.Play("walk_tyrant");
					t.gameObject.rigidbody.isKinematic = false;
					// Setting GO again resumes the chase from the next LateUpdate.
					GO = true;
				}
			}
		}
	}
}
