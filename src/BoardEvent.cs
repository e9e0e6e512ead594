/*
 * Opens the popup with the event area's rules whenever a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class BoardEvent : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*이벤트구역*.\n1. 이벤트 구역\n3. 하루한번 입장 가능\n설명 : 터렛의 총알을 피해서 60초 내에 곳곳에 퍼져있는\n아이템박스를 획득하세요.");
		}
	}
}
