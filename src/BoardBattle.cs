/*
 * Shows the shared popup whenever a Player-tagged collider enters this trigger, with the battle
 * zone's rules, entry conditions and rewards.
 */
using UnityEngine;

public class BoardBattle : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*배틀 구역*\n1. 다른유저캐릭터와 자동전투 시스템.\n2. 경험치 100 이상 검투사만 입장가능.\n3. 공격 스피드가 높을수록 유리.\n4. 불리할때 스윕밤을 사용하세요.\n5. 입장료 2루비 필요.\n6. 승리시 5,000 던전머니 지급\n7. 승리시 각성 한단계 상승.");
		}
	}
}
