/*
 * Activates the popup and sends it the mine area's recommendations and rewards text whenever a
 * Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class BoardGwangsan : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*광산구역*.\n1. 막노동 구역\n2. 검투사 입장 권장\n3. 랜턴 소지 권장\n4. 감시탑,채광기 제거 - 던전 머니 지급\n5. 몬스터 제거 - 경험치 지급\n설명 : 틈틈히 공격 속도와 파워를 업그레이드하세요.");
		}
	}
}
