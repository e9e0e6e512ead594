/*
 * Fills the level for the gate in GameVar.mGate and keeps spawning enemies while it runs. Start
 * picks the player object by character, then showGroundObject scatters static targets at random
 * points in a 280 by 280 square around the origin. TargetPoint serves as a movable marker whose
 * position and rotation each new instance copies. For three gates it then starts ShowMonsterTerm,
 * which spawns tagged monsters on a fixed period without end. The dungeon also starts
 * ShowDropStar, which drops a star near the player every second. The private fields hold only the
 * latest instance of each kind.
 */
using UnityEngine;
using System.Collections;

public class GameInstance : MonoBehaviour {
	public GameObject TargetPoint;
	/// <summary>
	/// Chosen in Start and read every second by ShowDropStar to place stars; an unrecognised
	/// character falls back to the girl object.
	/// </summary>
	private GameObject Player;

	public GameObject targetObjectGirl, targetObjectGumtusa;
	private GameObject TreeTargetPref, MonsterTargetPref;
	public GameObject TreePref, BigTreePref, MonsterPref;
	
	private GameObject TowerTargetPref, HighMonsterTargetPref01, HighMonsterTargetPref02;
	public GameObject TowerPref, BigTowerPref, HighMonsterPref01, HighMonsterPref02;
	
	private GameObject DMonsterTargetPref01, DMonsterTargetPref02, DRockTargetPref, DStarTargetPref, DKeyTargetPref;
	public GameObject DMonsterPref01, DMonsterPref02, DRockPref, DStarPref, DKeyPref;
	
	private GameObject BTurretTargetPref, BBomulTargetPref;
	public GameObject BTurretPref, BBomulPref;
	
	void Start () {
		if(GameVar.mCharacter == "girl"){
			Player = targetObjectGirl;
		}else if(GameVar.mCharacter == "gumtusa"){
			Player = targetObjectGumtusa;
		}else{
			Player = targetObjectGirl;
		}
		showGroundObject();
	}
	
	void showGroundObject() {
		if(GameVar.mGate == "chowon") {
			// Runs i from 1 to 229, so 229 trees are placed.
			for (int i=1 ; i<230; i++) {
				Vector3 TreePointPosition = new Vector3(Random.Range(-140f,140f),-0.1258160f,Random.Range(-140f,140f));
				TargetPoint.transform.position = TreePointPosition;
				// Integer Random.Range excludes the upper bound and gives 1 to 5, so about one
				// tree in five is a big tree.
				int rand = Random.Range(1,6);
				// The tags set here are what DesertObject.SetIdentity and
				// GameVar.OneShotGainReward match on, so they must stay in step with those string
				// tests.
				if (rand == 2) {TreeTargetPref = Instantiate(BigTreePref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; TreeTargetPref.transform.localScale = new Vector3(2f,2f,2f); TreeTargetPref.transform.rotation = Quaternion.Euler(0f,250f,0f); TreeTargetPref.gameObject.tag = "bigtree";} else {
				TreeTargetPref = Instantiate(TreePref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; TreeTargetPref.transform.localScale = new Vector3(1.5f,1.5f,1.5f); TreeTargetPref.gameObject.tag = "tree";}
				// Every tree is spawned with its renderer turned off.
				TreeTargetPref.renderer.enabled = false;
			}
			StartCoroutine(ShowMonsterTerm(GameVar.mGate));
		}else if(GameVar.mGate == "gwangsan") {
			for (int i=1 ; i<230; i++) {
				Vector3 TowerPointPosition = new Vector3(Random.Range(-140f,140f),0.46363120f,Random.Range(-140f,140f));
				TargetPoint.transform.position = TowerPointPosition;
				// Gives 1 to 6, so about one tower in six is a big tower.
				int rand = Random.Range(1,7);
				if (rand == 2) {TowerTargetPref = Instantiate(BigTowerPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; TowerTargetPref.transform.localScale = new Vector3(1f,1,1); TowerTargetPref.gameObject.tag = "bigtower"; 
				TowerTargetPref.renderer.enabled = false;}
				else {
				TowerTargetPref = Instantiate(TowerPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; TowerTargetPref.transform.localScale = new Vector3(0.2f,0.2f,0.2f); TowerTargetPref.gameObject.tag = "tower";
				// Small towers also hide a child named a; FindChild returns null if the prefab
				// lacks it, and this line would then throw.
				TowerTargetPref.transform.FindChild("a").gameObject.renderer.enabled = false;
				TowerTargetPref.renderer.enabled = false;}
			}
			StartCoroutine(ShowMonsterTerm(GameVar.mGate));
		}else if(GameVar.mGate == "dungeon") {
			// Places 79 rocks, each with the renderer of child b under child a turned off.
			for (int i=1 ; i<80; i++) {
				Vector3 DRockPointPosition = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = DRockPointPosition;
				DRockTargetPref = Instantiate(DRockPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; DRockTargetPref.gameObject.tag = "dungeonrock";
				DRockTargetPref.transform.FindChild("a").FindChild("b").gameObject.renderer.enabled = false;
			}
			// One key per dungeon, placed higher than the rocks at a random point.
			Vector3 DKeyPointPosition = new Vector3(Random.Range(-140f,140f),2.84f,Random.Range(-140f,140f));
			TargetPoint.transform.position = DKeyPointPosition;
			DKeyTargetPref = Instantiate(DKeyPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; DKeyTargetPref.transform.rotation = Quaternion.Euler(0f,250f,0f);
			StartCoroutine(ShowMonsterTerm(GameVar.mGate));
			// The dungeon is the only gate that runs both coroutines.
			StartCoroutine(ShowDropStar());
		}else if(GameVar.mGate == "bomul") {
			// Places 179 turrets with their Body and Head renderers off, then 10 treasure objects;
			// this gate starts no spawn coroutine here.
			for (int i=1 ; i<180; i++) {
				Vector3 TurretPointPosition = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = TurretPointPosition;
				BTurretTargetPref = Instantiate(BTurretPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; BTurretTargetPref.transform.rotation = Quaternion.Euler(0f,250f,0f);
				BTurretTargetPref.transform.FindChild("Body").gameObject.renderer.enabled =false;
				BTurretTargetPref.transform.FindChild("Head").gameObject.renderer.enabled =false;
			}
			for (int i=1 ; i<11; i++) {
				Vector3 BomulPointPosition = new Vector3(Random.Range(-140f,140f),0.43274105f,Random.Range(-140f,140f));
				TargetPoint.transform.position = BomulPointPosition;
				BBomulTargetPref = Instantiate(BBomulPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; BBomulTargetPref.transform.rotation = Quaternion.Euler(0f,250f,0f);
			}
		}
	}
	
	/// <summary>
	/// Each branch waits before it spawns, so the first wave appears one period after Start. The
	/// loop yields only inside a matching branch, so it must be started with chowon, gwangsan or
	/// dungeon.
	/// </summary>
	IEnumerator ShowMonsterTerm(string gate){
		while (true) {
			if(gate == "chowon") {
				yield return new WaitForSeconds(20.0f);
				Vector3 MonsterPointPosition = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = MonsterPointPosition;
				MonsterTargetPref = Instantiate(MonsterPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; MonsterTargetPref.gameObject.tag = "spider";
			}else if(gate == "gwangsan") {
				yield return new WaitForSeconds(20.0f);
				Vector3 MonsterPointPosition = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = MonsterPointPosition;
				HighMonsterTargetPref01 = Instantiate(HighMonsterPref01,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; HighMonsterTargetPref01.gameObject.tag = "goblin";
				Vector3 MonsterPointPosition01 = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = MonsterPointPosition01;
				HighMonsterTargetPref02 = Instantiate(HighMonsterPref02,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; HighMonsterTargetPref02.gameObject.tag = "zombie";
			}else if(gate == "dungeon") {
				// Dungeon waves come every 12 seconds and add a thingoblin and a tyrant to the
				// goblin and zombie pair, giving four monsters per wave.
				yield return new WaitForSeconds(12.0f);
				Vector3 MonsterPointPosition = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = MonsterPointPosition;
				HighMonsterTargetPref01 = Instantiate(HighMonsterPref01,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; HighMonsterTargetPref01.gameObject.tag = "goblin";
				Vector3 MonsterPointPosition01 = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = MonsterPointPosition01;
				HighMonsterTargetPref02 = Instantiate(HighMonsterPref02,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; HighMonsterTargetPref02.gameObject.tag = "zombie";
				Vector3 DMonsterPointPosition01 = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = DMonsterPointPosition01;
				DMonsterTargetPref01 = Instantiate(DMonsterPref01,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; DMonsterTargetPref01.gameObject.tag = "thingoblin";
				Vector3 DMonsterPointPosition02 = new Vector3(Random.Range(-140f,140f),-0.08274106f,Random.Range(-140f,140f));
				TargetPoint.transform.position = DMonsterPointPosition02;
				DMonsterTargetPref02 = Instantiate(DMonsterPref02,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; DMonsterTargetPref02.gameObject.tag = "tyrant";
			}
		}
	}
	
	IEnumerator ShowDropStar(){
		while (true) {
			yield return new WaitForSeconds(1f);
			// The float Random.Range call returns a value between the two bounds even though the
			// first is the larger. The star therefore lands from 8 below to 15 above the player's
			// x and z, at a fixed height; for a player at x 0 that is between -8 and 15.
			Vector3 DStarPointPosition = new Vector3(Random.Range(this.Player.transform.position.x + 15.0f ,this.Player.transform.position.x - 8.0f),10.5614860f,Random.Range(this.Player.transform.position.z + 15.0f,this.Player.transform.position.z - 8.0f));
			TargetPoint.transform.position = DStarPointPosition;
			DStarTargetPref = Instantiate(DStarPref,TargetPoint.transform.position,TargetPoint.transform.rotation)as GameObject; DStarTargetPref.gameObject.tag = "star";
		}
	}
}
