/*
 * Activates the popup and sends it, through SetText, the prison boss area's entry rules and a tip
 * whenever a Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class BoardBoss : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*던전감옥*.\n1. 엘리스 언니가 갇혀 있는 감옥.\n2. 50 이상 각성된 검투사만 입장가능(각성은 배틀구역에서 획득).\n3. 던전키로 문을 열수 있음(던전키는 던전에서 획득).\n4. 엘리스언니에게 줄 치료약 소지 필수!\n5. 입장료 : 60루비\n팁 : 엘리스언니의 마법볼을 잘 피해서 엘리스언니와\n부딪히면 치료약을 전달할수 있음.");
		}
	}
}
