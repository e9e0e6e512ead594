/*
 * My fighter in the battle. Its attack animation event punches the opponent through SendMessage,
 * and Attacked takes 6 HP per hit from GameVar.BattleMYHP.
 */
using UnityEngine;

public class MyCharac : MonoBehaviour {
	
	public GameObject effectDestroy;
	public GameObject OtherCharacter;
	public GameObject effect01;
	public AudioClip audioClipPunch;

	void Start () {
	}
	
	public void Attacked() {
		
		audio.PlayOneShot(audioClipPunch);
		GameVar.BattleMYHP -= 6;
		
		// Defeat happens only below zero: from 500, 83 hits leave 2 HP and the 84th drops it to
		// -4. HP is then clamped to 0 for the bar.
		if(GameVar.BattleMYHP < 0){
			
			GameVar.BattleMYHP = 0;
			Destroy(transform.gameObject);
			Instantiate(effectDestroy, transform.position, Quaternion.identity);

			if(!OtherCharacter.animation.IsPlaying("idle_D"))
				OtherCharacter.animation.Play("idle_D");

			if(GameVar.ANDROID){
				AndroidManager.Instance.showChoiceDialog("전투에서 패배하였습니다.\n 확인을 누르면 배틀참여 위로금\n$500 이 지급됩니다.", "11");
			}
			
		}
		
	}
	
	public void OnAttackAnimationEvent() {
		OtherCharacter.gameObject.SendMessage("Attacked",0.01f);
	
	}

}
