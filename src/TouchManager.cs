/*
 * Sets up the stage scene and handles the in-stage HUD buttons. Start picks the player object from
 * GameVar.mCharacter, falling back to the girl. It then sets the ground material and lighting for
 * the current gate and fills the upgrade price and level labels. The public portal, bomb, power
 * and speed methods are button handlers that read and change the shared GameVar state, while
 * LateUpdate refreshes the bomb count label every frame. A bomb destroys every Const.isLive object
 * within 19 units of the player.
 */
using UnityEngine;
using System.Collections;

public class TouchManager : MonoBehaviour {
	public Transform targetObject;
	private Animator animator ;
	
	public Texture PunchButton;
	public Texture PotalButton;
	public Texture PowerLevel;
	public Texture SpeedLevel;
	
	public Material ChowonMeterial;
	public Material GwangsanMeterial;
	public Material DungeonMeterial;
	public Material BomulMeterial;
	private bool PUNCH;
	
	public GameObject ground;
	public Light SunLight;
	
	GameObject Player;
	public GameObject targetObjectGirl;
	public GameObject targetObjectGumtusa;
	
	public GameObject effectDestroy;
	public GameObject effectUpgrade;
	public GameObject effectBomb;
	
	GUIStyle myStyle;
	public Font myFont;
	private int myFontSize;
	
	public AudioClip audioClipBtn;
	public AudioClip audioClipBomb;
	
	public tk2dTextMesh bomb_txt;
	public tk2dTextMesh p_price_txt;//파워 가격
	public tk2dTextMesh s_price_txt;//스피드 가격
	public tk2dTextMesh p_level_txt;//파워 레벨
	public tk2dTextMesh s_level_txt;//스피드 레벨
	
	// Use this for initialization
	void Start () {
		// animator is taken from targetObject, not from the Player chosen below; CoolTime is its
		// only user.
		animator = (Animator)targetObject.GetComponentInChildren(typeof(Animator));
		if(GameVar.mCharacter == "girl"){
			Player = targetObjectGirl;
		}else if(GameVar.mCharacter == "gumtusa"){
			Player = targetObjectGumtusa;
		}else{
			Player = targetObjectGirl;
		}
		
		// Gwangsan and dungeon turn the sun off and light the player only when GameVar.FlshItem is
		// set; chowon and bomul turn the player light off. Any other gate leaves ground and
		// lighting as the scene has them.
		if(GameVar.mGate == "chowon"){
			GameObject ch = Player.transform.FindChild("BodyLight").gameObject;
			ch.GetComponent<Light>().enabled = false;
			ground.transform.renderer.material = ChowonMeterial;
		}else if(GameVar.mGate == "gwangsan"){
			SunLight.enabled = false;
			GameObject ch = Player.transform.FindChild("BodyLight").gameObject;
			ch.GetComponent<Light>().enabled = GameVar.FlshItem;
			ground.transform.renderer.material = GwangsanMeterial;
		}else if(GameVar.mGate == "bomul"){
			GameObject ch = Player.transform.FindChild("BodyLight").gameObject;
			ch.GetComponent<Light>().enabled = false;
			ground.transform.renderer.material = BomulMeterial;
		}else if(GameVar.mGate == "dungeon"){
			SunLight.enabled = false;
			GameObject ch = Player.transform.FindChild("BodyLight").gameObject;
			ch.GetComponent<Light>().enabled = GameVar.FlshItem;
			ground.transform.renderer.material = DungeonMeterial;
		}
		// The upgrade price is level times 100; e.g. power level 3 shows "$ 300" and "Lv.3".
		p_price_txt.text = "$ "+GameVar.mPowerLevel*100;
		s_price_txt.text = "$ "+GameVar.mPunchSpeedLevel*100;
		p_level_txt.text = "Lv."+GameVar.mPowerLevel;
		s_level_txt.text = "Lv."+GameVar.mPunchSpeedLevel;
		SetFont();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		bomb_txt.text = ""+GameVar.BombItem;
	}
	
	public void portal(){
		audio.PlayOneShot(audioClipBtn);
		// The shared gate is reset to menu before MenuScene loads.
		GameVar.mGate = "menu";
		Application.LoadLevel("MenuScene");
	}
	
	public void bomb(){
		// With no bombs left nothing happens, not even a sound.
		if(GameVar.BombItem>0){
			audio.PlayOneShot(audioClipBomb);
			Instantiate( effectBomb, GetPlayerBombPos() , Quaternion.identity);
			GameVar.BombItem--;
			// The label is updated at once, though LateUpdate would also rewrite it on the same
			// frame.
			bomb_txt.text = ""+GameVar.BombItem;
			AttackMyBombInside();
		}
	}
	
	public void power(){
		audio.PlayOneShot(audioClipBtn);
		// The button sound plays even when the purchase fails. Example: at level 2 with 250 money,
		// 200 is spent, the level becomes 3 and the label shows "$ 300".
		if(GameVar.mMoney >= GameVar.mPowerLevel*100){
			GameVar.mMoney -= GameVar.mPowerLevel*100;
			GameVar.mPowerLevel++;
			p_price_txt.text = "$ "+GameVar.mPowerLevel*100;
			p_level_txt.text = "Lv."+GameVar.mPowerLevel;
			Instantiate( effectUpgrade, GetPlayerBombPos() , Quaternion.identity);
		}
			
	}
	
	public void speed(){
		audio.PlayOneShot(audioClipBtn);
		// Same price rule as power, applied to punch speed, which Me reads to scale attack
		// animation speed.
		if(GameVar.mMoney >= GameVar.mPunchSpeedLevel*100){
			GameVar.mMoney -= GameVar.mPunchSpeedLevel*100;
			GameVar.mPunchSpeedLevel++;
			s_price_txt.text = "$ "+GameVar.mPunchSpeedLevel*100;
			s_level_txt.text = "Lv."+GameVar.mPunchSpeedLevel;
			Instantiate( effectUpgrade, GetPlayerBombPos() , Quaternion.identity);
		}
	}
	
	private Vector3 GetPlayerBombPos(){
		// Keeps the player's x and z but pins y to a fixed height, so effects appear at ground
		// level.
		return new Vector3(Player.transform.position.x, 0.561486F, Player.transform.position.z);
	}
	
	/// <summary>
	/// Waits one second and then clears punchChk on the animator; any other name does nothing.
	/// </summary>
	IEnumerator CoolTime(string name){
		if(name == "punchChk"){
			yield return new WaitForSeconds(1);
			PUNCH = false;
			animator.SetBool("punchChk", PUNCH);
		}
	}
	
	public void AttackMyBombInside(){
		// The 19-unit radius is centred on the player, not on the bomb effect.
		Collider[] contactColliders = Physics.OverlapSphere( Player.transform.position, 19f );
		foreach( Collider col in contactColliders ) {
			if(Const.isLive(col.tag)) {
				// Destroy is deferred to the end of the frame, so the object's position is still
				// readable for the effect on the next line.
				Destroy(col.gameObject);
				Instantiate( effectDestroy , col.gameObject.transform.position , Quaternion.identity);
			}
		}
	}
	
	public void SetFont()
	{
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.font = myFont;
		int dpi = (int)Screen.dpi;
		
		// The font size comes from DisplayMetricsUtil given the screen DPI and 50.
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 50);
		myStyle.fontSize = myFontSize;
	}
}
