/*
 * Player-character controller for gathering. Each LateUpdate probes a 2.2-unit sphere for a
 * collider whose tag Const.CheckLocationObject accepts for the current gate. On a hit it shows
 * that target's energy and plays the selected character's attack, an Animator bool for girl or a
 * legacy clip for gumtusa. Attack animation events play a sound and send Attacked to the target
 * remembered in InsideCol. getNogadaResult handles a finished target by disabling and later
 * reviving it, or by destroying it, and asks UpcomingScore to float the reward.
 */
using UnityEngine;
using System.Collections;


public class Me : MonoBehaviour {

	private Transform t;
	public GameObject effectDestroy;
	
	private bool isGirlRun;
	private bool isGirlAttack;

	private Animator animator;
	public AudioClip audioClipGain;

	GameObject InsideCol;
	
	public AudioClip audioClipPunch;
	public AudioClip audioClipGum;
	
	void Start () {
		t = transform;
		if(GameVar.mCharacter == "girl"){
			animator = GetComponentInChildren<Animator>();
		}
	}	
	
	// Update is called once per frame
	void LateUpdate () {
		if(attackMyInside()) {
			if(GameVar.mCharacter == "girl"){
				// isGirlAttack and isGirlRun latch the current state, so SetBool and the speed are
				// written only when the state changes, not every frame.
				if(!isGirlAttack){
						animator.SetBool("punchChk", true);
						isGirlAttack = true;
						isGirlRun = false;
					// Animator speed adds 0.1 per punch speed level to the base speed; e.g. a base
					// of 1 at level 3 gives 1.3.
					animator.speed = GameVar.mPunchSpeed + ((float)(GameVar.mPunchSpeedLevel * 0.1));
				}	
			}else if(GameVar.mCharacter == "gumtusa"){
				if(!animation.IsPlaying("attack_D")){
					// The gumtusa clip speed is 1 plus a tenth of the punch speed level, applied
					// each time attack_D is restarted after finishing.
					animation["attack_D"].speed = 1.0f + ((float)GameVar.mPunchSpeedLevel*1/10);
					animation.Play("attack_D");
				}
			}
		}else{
			if(GameVar.mCharacter == "girl"){
				if(!isGirlRun){
					animator.SetBool("punchChk", false);
					animator.speed = 1;
					isGirlAttack = false;
						isGirlRun = true;
				}
			}
		}
	}
	
	public bool attackMyInside(){
		bool result = false;
		
		Collider[] contactColliders = Physics.OverlapSphere( t.position, 2.2f );
		foreach( Collider col in contactColliders ) {
			if(Const.CheckLocationObject(col.tag, GameVar.mGate)) {
				InsideCol = col.gameObject;
				col.gameObject.SendMessage("ShowEnergy", 0.1f);
				result = true;
				break;
			}
		}
		
		// With no qualifying collider, the last remembered target is told to hide its energy;
		// InsideCol is not cleared, so this message repeats every frame.
		if(!result && InsideCol != null){
			InsideCol.gameObject.SendMessage("HideEnergy", 0.1f);
		}
		
		
		return result;
	}
	
	public void getNogadaResult(GameObject ob, string tag) {
		if(Const.CheckLocationObject(tag, GameVar.mGate)) {
			audio.PlayOneShot(audioClipGain);
			// Targets Const.isLive rejects are disabled and reactivated later; the others are
			// destroyed outright with an effect.
			if(!Const.isLive(tag)) {
				ob.gameObject.SetActive(false);
				GameObject.Find("GameContainer").GetComponent<UpcomingScore>().setDuration(true, tag, "destroy");
				// ReLive waits 250 seconds and then reactivates the same object.
				StartCoroutine("ReLive", ob);

				if(GameVar.mCharacter == "gumtusa"){
					animation.Stop();
				}
			}else{
				Instantiate( effectDestroy , ob.transform.position , Quaternion.identity);
				Destroy(ob);
				GameObject.Find("GameContainer").GetComponent<UpcomingScore>().setDuration(true, tag, "destroy");
			
				if(GameVar.mCharacter == "gumtusa"){
					animation.Stop();
				}
			}
		}
	}
	
	IEnumerator ReLive(GameObject ob){
		yield return new WaitForSeconds(250);
		ob.SetActive(true);
	}
	
	public void OnAttackAnimationEvent(){
		if(GameVar.mCharacter == "girl"){
			audio.PlayOneShot(audioClipPunch);
		}else if(GameVar.mCharacter == "gumtusa"){
			audio.PlayOneShot(audioClipGum);
		}
		
		// A dungeonrock hit without GameVar.GokkangItem only plays the sound again and receives no
		// Attacked message.
		if(InsideCol.transform.tag == "dungeonrock" && !GameVar.GokkangItem){
			audio.PlayOneShot(audioClipGum);
		}else{
			InsideCol.gameObject.SendMessage("Attacked", 0.01f);
		}
	}
}
