/*
 * Gives a tagged world object a hit-point pool and an on-screen health bar with a name label.
 * Start reads the object's tag, and SetIdentity loads the matching HP and name. ShowEnergy and
 * HideEnergy switch drawing on and off. LateUpdate tracks the screen position each frame, and
 * OnGUI draws from it. Attacked lowers HP on each hit; when HP drops below zero it refills the
 * pool and reports the kill to the active character's Me component.
 */
using UnityEngine;

public class DesertObject : MonoBehaviour {
	
	public Texture EnergyBarTexture, EnergyBlankTexture;
	public GameObject effect01;
	
	private Vector3 pos;
	private bool SHOW;
	/// <summary>
	/// Current health, kept as a float because a girl's hit in gwangsan or dungeon removes a tenth
	/// of the normal damage.
	/// </summary>
	private float HP;
	/// <summary>
	/// Full health from SetIdentity, used as the width of the empty bar so that the filled bar
	/// shrinks against it.
	/// </summary>
	private int HP_BG;
	private bool FIGHT;
	/// <summary>
	/// Tag captured in Start and kept so SetIdentity can restore the same stats after a kill.
	/// </summary>
	private string Iam = string.Empty;
	private string ObjectText = string.Empty;
	
	void Start () {
		Iam = transform.tag;
		SetIdentity(Iam);
	}
	void LateUpdate () {
		// WorldToScreenPoint puts the origin at the bottom left, which is why OnGUI negates pos.y
		// to draw against the top-left GUI origin.
		pos = Camera.main.WorldToScreenPoint(transform.position);
	}
	void OnGUI(){
		if (SHOW) {
			// Sizes are given in a 1920x1080 reference layout and scaled to the screen. For
			// example, a small tree with HP_BG 250 on a 960-pixel-wide screen gets a blank bar
			// 960*250/1920 = 125 pixels wide.
			GUI.DrawTexture (new Rect ((Screen.width * pos.x) / 1920, Screen.height * (-pos.y + (Screen.height*900/1080)) * 1f / 1080, Screen.width * HP_BG*1/1920 , Screen.height*20/1080), EnergyBlankTexture);
			// The filled bar uses the same origin and height, with a width proportional to the
			// remaining HP, so it covers the blank bar from the left.
			GUI.DrawTexture (new Rect ((Screen.width * pos.x) / 1920 , Screen.height * (-pos.y +(Screen.height*900/1080)) * 1f / 1080, (Screen.width * HP)*1f/1920, Screen.height*20/1080), EnergyBarTexture);
			GUI.Label (new Rect((Screen.width * (pos.x+50f)) / 1920 , Screen.height * (-pos.y +(Screen.height*1000/1080)) * 1f / 1080 , Screen.width*1920/1920, Screen.height*300/1080), string.Empty+ObjectText,GameVar.DESERTOBJECT_Style);
		}
	}
	
	/// <summary>
	/// Matches the tag exactly. Any other tag leaves HP, HP_BG and ObjectText unchanged, which on
	/// the first call means zero, zero and empty.
	/// </summary>
	void SetIdentity(string id){
		if(id == "tree"){
			HP_BG = GameVar.mDesertSmallTreeHP;
			HP = GameVar.mDesertSmallTreeHP;
			ObjectText = "소 정령의 나무";
		} else if (id == "bigtree"){
			HP_BG = GameVar.mDesertBigTreeHP;
			HP = GameVar.mDesertBigTreeHP;
			ObjectText = "대 정령의 나무";
		} else if(id == "spider"){
			HP_BG = GameVar.mDesertSpiderHP;
			HP = GameVar.mDesertSpiderHP;
			ObjectText = "초원 서식 거미";
		} else if(id == "tower"){
			HP_BG = GameVar.mGwangsanSmallTowerHP;
			HP = GameVar.mGwangsanSmallTowerHP;
			ObjectText = "고블린 채광기계";
		} else if (id == "bigtower"){
			HP_BG = GameVar.mGwangsanBigTowerHP;
			HP = GameVar.mGwangsanBigTowerHP;
			ObjectText = "고블린 감시탑";
		} else if (id == "goblin"){
			HP_BG = GameVar.mGwangsanGoblinHP;
			HP = GameVar.mGwangsanGoblinHP;
			ObjectText = "문지기 고블린";
		} else if(id == "zombie"){
			HP_BG = GameVar.mGwangsanZombieHP;
			HP = GameVar.mGwangsanZombieHP;
			ObjectText = "길잃은 좀비";
		} else if(id == "thingoblin"){
			HP_BG = GameVar.mDungeonGoblinHP;
			HP = GameVar.mDungeonGoblinHP;
			ObjectText = "던전 고블린 전사";
		} else if(id == "tyrant"){
			HP_BG = GameVar.mDungeonTyrantHP;
			HP = GameVar.mDungeonTyrantHP;
			ObjectText = "던전의 보스";
		} else if(id == "dungeonrock"){
			HP_BG = GameVar.mDungeonRockHP;
			HP = GameVar.mDungeonRockHP;
			ObjectText = "던전 암석";
		}
	}
	
	public void ShowEnergy(){
		SHOW = true;
	}
	
	public void HideEnergy(){
		SHOW = false;
	}
	
	public void Attacked(){
		Instantiate(effect01,transform.position,Quaternion.identity);
		// A oneshot score entry is queued on every hit when Const.isLive returns false for this
		// tag.
		if(!Const.isLive(tag)){
			GameObject.Find("GameContainer").GetComponent<UpcomingScore>().setDuration(true,transform.tag , "oneshot");
		}
		if (GameVar.mCharacter == "girl" && GameVar.mGate == "gwangsan") {
			// Girl damage in these two gates is (power + level*0.5)/10; with IsMyPower 5 and
			// mPowerLevel 1 that is 0.55 per hit.
			HP -= ((float)(GameVar.IsMyPower () + GameVar.mPowerLevel * 0.5)/10);
		}else if(GameVar.mCharacter == "girl" && GameVar.mGate == "dungeon") {
			HP -= ((float)(GameVar.IsMyPower () + GameVar.mPowerLevel * 0.5)/10);
		} else {
			// Full damage elsewhere is 5.5 per hit for a level 1 girl. A 250 HP tree therefore
			// needs 46 hits, since 45 hits leave 2.5 and the check is strictly below zero.
			HP -= (float)(GameVar.IsMyPower () + GameVar.mPowerLevel * 0.5);
		}
		// HP refills through SetIdentity after a kill, so the same object can be knocked down
		// again.
		if (HP < 0) {
			SHOW = false;
			SetIdentity(Iam);
			
			// The kill goes to the Me component on the object named after the current character;
			// any other character value reports nothing.
			if(GameVar.mCharacter == "girl"){
				GameObject.Find("hunter").GetComponent<Me>().getNogadaResult(transform.gameObject, transform.tag);
			}else if(GameVar.mCharacter == "gumtusa"){
				GameObject.Find("gumtusa").GetComponent<Me>().getNogadaResult(transform.gameObject, transform.tag);
			}
		}
	}
	
}
