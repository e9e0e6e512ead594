/*
 * Opponent fighter, mirroring MyCharac. A punch costs 6 HP and a bomb 60 from
 * GameVar.BattleOtherHP. Dropping below zero destroys it, idles my character and, on Android,
 * offers the victory dialog with code 12.
 */
using UnityEngine;

public class OtherCharac : MonoBehaviour {

	public GameObject effectDestroy;
	public GameObject MyCharacter;
	public GameObject effect01;
	public AudioClip audioClipPunch;
	
	void Start () {
	
	}
	
	public void Attacked() {
		
		audio.PlayOneShot(audioClipPunch);
		GameVar.BattleOtherHP -= 6;
		
		if(GameVar.BattleOtherHP < 0){
			
			GameVar.BattleOtherHP = 0;
			
			Destroy(transform.gameObject);
			Instantiate(effectDestroy, transform.position, Quaternion.identity);
			
			if(!MyCharacter.animation.IsPlaying("idle_D"))
				MyCharacter.animation.Play("idle_D");

			if(GameVar.ANDROID){
				AndroidManager.Instance.showChoiceDialog("전투에서 승리하였습니다.\n *승리보상\n 1.승리금 $5,000 던전머니.\n 2.각성 한단계 상승\n확인을 누르시면 지급됩니다.\n", "12");
			}

			
		}
		
	}
	
	public void AttackedBomb() {
		
		Instantiate(effect01, transform.position, Quaternion.identity);
		
		// Bomb damage from 500 HP: eight bombs leave 20, and the ninth drops it to -40 and wins.
		// Punches landed in between shorten this.
		GameVar.BattleOtherHP -= 60;
		
		if(GameVar.BattleOtherHP < 0){
			
			GameVar.BattleOtherHP = 0;
			
			Destroy(transform.gameObject);
			Instantiate(effectDestroy, transform.position, Quaternion.identity);
			
			if(!MyCharacter.animation.IsPlaying("idle_D"))
				MyCharacter.animation.Play("idle_D");

			if(GameVar.ANDROID){
				AndroidManager.Instance.showChoiceDialog("전투에서 승리하였습니다.\n *승리보상\n 1.승리금 $5,000 던전머니.\n 2.각성 한단계 상승", "12");
			}

		}
		
	}
	
	public void OnAttackAnimationEvent() {
		MyCharacter.gameObject.SendMessage("Attacked",0.01f);
		
	}

}
