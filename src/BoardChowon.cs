/*
 * Activates the popup and passes it the grassland area's rules via SetText whenever a
 * Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class BoardChowon : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*초원구역*.\n1. 막노동 구역\n2. 나무 제거 - 던전 머니 지급\n3. 거미 제거 - 경험치 지급\n설명 : 틈틈히 공격 속도와 파워를 업그레이드하세요.");
		}
	}
}
