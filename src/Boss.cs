/*
 * Runs the boss fight. Each frame it scans a 13-unit sphere for a Player and faces it, while a
 * coroutine that never ends fires a bullet every 0.6 seconds, but only while the last scan
 * succeeded. When the player touches it, the game ends: it shows the victory popup, sets COMPLETE,
 * adds 5000 to mCharacterLevelPercent, saves, and destroys the boss.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour {
    public GameObject popup;
	GameObject DetectedObject;
	bool COROUTINE_FLAG;
	public GameObject spPoint;
	private GameObject shot;
	public GameObject bullet;
	
	Transform t;

    void Start () {
        t = transform;
        StartCoroutine(Shoot());
    }
	void Update () {
		if(CheckCloseDistance()){
		    COROUTINE_FLAG = true;
		    t.LookAt(DetectedObject.transform);
		}else{
		    COROUTINE_FLAG = false;
		}
	}

	bool CheckCloseDistance(){
		bool found = false;
		Collider[] col = Physics.OverlapSphere(t.position, 13);
		
		foreach(Collider c in col){
		    if(c.tag=="Player"){
		    DetectedObject = c.gameObject;
		    found = true;
		    break;

		    }
		}
		return found;
	}
	IEnumerator Shoot(){
		while(true){
		    // The wait comes before the check, so the first shot comes at least 0.6 s after Start.
		    yield return new WaitForSeconds(0.6f);
		
		    if(COROUTINE_FLAG){
			transform.gameObject.animation.Play("attack_elf");
			shot = Instantiate(bullet, spPoint.transform.position, spPoint.transform.rotation)as GameObject;
			shot.rigidbody.AddForce(spPoint.transform.forward * 600);
		    }
		}
	}

    // 보스를 마치면 게임엔딩
    void OnTriggerEnter(Collider col) {
        if(col.gameObject.tag == "Player")
        {
		popup.SetActive(true);
		popup.SendMessage("SetText", "축하합니다. 엘리스 언니에게 치료약을 무사히 건네주어서\n지독한 주술에서 " +
			"해방되었습니다.\n모든 미션을 완료하였습니다." + 
			"\n보상: 경험치 5,000 증가");
		GameVar.COMPLETE = true;
		GameVar.mCharacterLevelPercent += 5000;
		GameVar.Save();
		Destroy(transform.gameObject);
	}
    }
}
