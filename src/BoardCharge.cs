/*
 * Opens the popup with the charging station's usage text whenever a Player-tagged collider enters
 * the trigger.
 */
using UnityEngine;

public class BoardCharge : MonoBehaviour {
	public GameObject popup;
	
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			popup.SetActive(true);
			popup.SendMessage("SetText", "*충전소*.\n1. 에너지가 없을때 충전하세요.\n2. 가득찬 충전기는 20번 사용가능.\n3. 충전기가 다소진되면 상점에서 배터리 구입해 충전하세요.");
		}
	}
}
