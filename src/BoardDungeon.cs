/*
 * Opens the popup with the dungeon area's entry fee, requirements, rewards and hazard warning
 * whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class BoardDungeon : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*던전구역*.\n1. 전장 구역\n2. 던전머니 10,000 입장료 필요.\n3. 경험치 150이상 검투사만 입장가능.\n4. 랜턴 소지 필수\n5. 암석 제거 - 던전 머니 지급(곡괭이 필수)\n6. 몬스터 제거 - 경험치 지급\n7. 던전키 - 던전 어딘가에 있는 던전키를 찾으세요.\n설명 : 떨어지는 운석을 피해서 활동하세요.");
		}
	}
}
