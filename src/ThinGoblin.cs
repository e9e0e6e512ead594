using UnityEngine;
using System.Collections;

/// <summary>
/// Drives an enemy that chases and attacks the player. Start takes the Player-tagged collider
/// within 500.1 units as its target. While GO is set, LateUpdate moves the rigidbody toward it at
/// 2.0 units per second, the fastest of these chasers. Every 0.3 seconds the LookAt coroutine faces
/// the player and switches between run and attack, freezing the body while attacking. Only the
/// animation event applies damage.
/// </summary>
public class ThinGoblin : MonoBehaviour {
	
	private Transform t;
	private bool GO;
	GameObject DetectedObject;
	public GameObject effect02;
	
	// Use this for initialization
	void Start () {
		t = transform;
		t.gameObject.animation.Play("run_thin_goblin");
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
			t.gameObject.rigidbody.velocity = (DetectedObject.transform.position - t.position).normalized * 2.0f;
		}
	}	
	
	public string attackMyInside(){
		string result =  string.Empty;
		
		// Attack reach is 2.3 units; any Player collider inside returns the ATTACK_ANI_START
		// sentinel, otherwise an empty string.
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 2.3f );
		foreach( Collider col in contactColliders ) {
			if(col.tag == "Player") {
				result = "ATTACK_ANI_START";
				break;
			}
		}
		return result;
	}
	
	public void OnAttackThinGoblinAnimationEvent(){
		Instantiate( effect02 , DetectedObject.transform.position , Quaternion.identity);
		// The tag string passed to UpdateMyHP identifies which enemy dealt the hit.
		GameVar.UpdateMyHP("ThinGoblin");
	}
	
	IEnumerator LookAt(){
		while(true){
			yield return new WaitForSeconds(.3f);
			
			t.LookAt(DetectedObject.transform);
			
			if(attackMyInside() == "ATTACK_ANI_START"){
				// Play is issued only when the clip is not already running, so a repeated tick
				// does not restart the attack from the start.
				if(!animation.IsPlaying("attack_thin_goblin")){
					t.gameObject.animation.Play("attack_thin_goblin");
					t.gameObject.rigidbody.isKinematic = true;
					GO = false;
				}
			}else{
				if(!animation.IsPlaying("run_thin_goblin")){
					t.gameObject.animation.Play("run_thin_goblin");
					t.gameObject.rigidbody.isKinematic = false;
					GO = true;
				}
			}
		}
	}
}
