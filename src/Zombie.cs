/*
 * Drives an enemy that chases and attacks the player. Start loops the idle, walk and attack clips
 * and takes the Player-tagged collider within 500.1 units as its target. While GO is set,
 * LateUpdate moves the rigidbody toward the player at 1.2 units per second. Every 0.3 seconds the
 * LookAt coroutine faces the player and switches between walking and attacking. Damage is dealt
 * only by the attack animation event.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {
	
	private Transform t;
	private bool GO;
	GameObject DetectedObject;
	public GameObject effect02;
	
	// Use this for initialization
	void Start () {
		t = transform;
		t.gameObject.animation["idle_event"].wrapMode = WrapMode.Loop;
		t.gameObject.animation["walk_event"].wrapMode = WrapMode.Loop;
		// Looping keeps the attack playing until LookAt switches back to walking, rather than it
		// stopping after one swing.
		t.gameObject.animation["atack_event"].wrapMode = WrapMode.Loop;
		t.gameObject.animation.Play("walk_event");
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
			t.gameObject.rigidbody.velocity = (DetectedObject.transform.position - t.position).normalized * 1.2f;
		}
	}	
	
	public string attackMyInside(){
		string result =  string.Empty;
		
		// Attack reach is 1.8 units; the empty-string result means keep walking.
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 1.8f );
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				result = "ATTACK_ANI_START";
				break;
			}
		}
		return result;
	}
	
	public void OnAttackZombieAnimationEvent(){
		Instantiate( effect02 , DetectedObject.transform.position , Quaternion.identity);
		GameVar.UpdateMyHP("Zombie");
	}
	
	IEnumerator LookAt(){
		while(true){
			yield return new WaitForSeconds(.3f);
			
			t.LookAt(DetectedObject.transform);
			
			if(attackMyInside() == "ATTACK_ANI_START"){
				if(!animation.IsPlaying("atack_event")){
					t.gameObject.animation.Play("atack_event");
					t.gameObject.rigidbody.isKinematic = true;
					// Kinematic with GO cleared holds the zombie in place while it attacks.
					GO = false;
				}
			}else{
				if(!animation.IsPlaying("walk_event")){
					t.gameObject.animation.Play("walk_event");
					t.gameObject.rigidbody.isKinematic = false;
					GO = true;
				}
			}
		}
	}
}
