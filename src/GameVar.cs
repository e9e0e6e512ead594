/*
 * Holds the game's shared state as static fields that other classes read and write. This covers
 * the current gate and character, player HP and upgrade levels, money, experience percent and
 * items, plus tables of object HP, rewards and enemy damage. Save and Load persist a subset
 * through EncryptedPlayerPrefs, storing bools as 0 or 1 and money as a string. OneShotGainReward
 * turns a tag and a hit kind into a money or experience gain plus its display text. UpdateMyHP
 * applies damage by source and, at zero or less, sends the player back to the menu scene.
 */
using UnityEngine;
using System.Text;

public class GameVar : MonoBehaviour {
	public static string server_url = "http://game-server.example/";
	
	public static bool ANDROID = true;
	/// <summary>
	/// Gate names compared across the game are chowon, gwangsan, dungeon, bomul and menu.
	/// </summary>
	public static string mGate = "chowon";
	/// <summary>
	/// The character is girl or gumtusa; IsMyPower and the damage scaling in DesertObject branch on
	/// it.
	/// </summary>
	public static string mCharacter = "girl";
	
	public static bool debug;
	/// <summary>
	/// Player HP; 400 is also the value restored by HeartBottle, by death, and by Load when nothing
	/// is stored.
	/// </summary>
	public static int mHP = 400;
	public static int BattleMYHP = 500;
	public static int BattleOtherHP = 500;
	public static bool SERVER_REGISTER;
	public static bool JUST_DIE;
	public static bool COMPLETE;
	
	public static int BombItem = 5;
	public static int HPChargeNum = 20;
	
	public static int mPunchSpeedLevel = 1;
	public static float mPunchSpeed = 1;
	public static int mPowerLevel = 1;
	/// <summary>
	/// DesertObject.SetIdentity reads these HP values. In OneShotGainReward, Reward goes with the
	/// oneshot kind and DestroyReward with destroy.
	/// </summary>
	public static int mDesertSmallTreeHP = 250;
	public static int mDesertSmallTreeReward = 1;
	public static int mDesertSmallTreeDestroyReward = 100;
	public static int mDesertBigTreeHP = 600;
	public static int mDesertBigTreeReward = 5;
	public static int mDesertBigTreeDestroyReward = 100;
	public static int mDesertSpiderHP = 50;
	public static int mDesertSpiderDestroyReward = 1;
	public static int mGwangsanSmallTowerHP = 600;
	public static int mGwangsanSmallTowerReward = 10;
	public static int mGwangsanSmallTowerDestroyReward = 500;
	public static int mGwangsanBigTowerHP = 1000;
	public static int mGwangsanBigTowerReward = 50;
	public static int mGwangsanBigTowerDestroyReward = 5000;
	public static int mGwangsanGoblinHP = 250;
	public static int mGwangsanGoblinDestroyReward = 3;
	public static int mGwangsanZombieHP = 100;
	public static int mGwangsanZombieDestroyReward = 2;
	public static int mDungeonGoblinHP = 300;
	public static int mDungeonGoblinDestroyReward = 20;
	public static int mDungeonTyrantHP = 1000;
	public static int mDungeonTyrantDestroyReward = 100;
	public static int mDungeonRockHP = 600;
	public static int mDungeonRockReward = 5;
	public static int mDungeonRockDestroyReward = 100;
	
	public static int mCharacterLevelPercent = 0;
	public static int mRubi;
	public static double mMoney;
	public static int mGaksung;
	public static bool FlshItem;
	public static bool GokkangItem;
	public static bool PillItem;
	public static bool KeyItem;
	
	//괴물 공격력
	public static int GoblinPower = 30;
	public static int SpiderPower = 10;
	public static int ThinGoblinPower = 30;
	public static int ZombiePower = 10;
	//떨어지는 별 공격력
	public static int DropStarPower = 100;
	//탐험보스 공격력
	public static int TyrantPower = 100;
	//투사체 공격력
	public static int BulletPower = 100;
	
	public static GUIStyle DESERTOBJECT_Style;
	
	/// <summary>
	/// Only the listed fields persist. Gate, flags, object stats and mPunchSpeed are not saved and
	/// keep whatever value they hold in memory.
	/// </summary>
	public static void Save () {
		EncryptedPlayerPrefs.SetString("mCharacter",mCharacter);
		setBool("COMPLETE",COMPLETE);
		EncryptedPlayerPrefs.SetInt("mCharacterLevelPercent", mCharacterLevelPercent);
		EncryptedPlayerPrefs.SetInt("mRubi", mRubi);
		// Money is a double, so it is stored as its string form and parsed back in Load.
		EncryptedPlayerPrefs.SetString("mMoney", string.Empty+mMoney);
		EncryptedPlayerPrefs.SetInt("mHP", mHP);
		EncryptedPlayerPrefs.SetInt("mGaksung",mGaksung);
		setBool("FlshItem",FlshItem);
		setBool("GokkangItem",GokkangItem);
		setBool("PillItem",PillItem);
		setBool("KeyItem",KeyItem);
		EncryptedPlayerPrefs.SetInt("BombItem", BombItem);
		EncryptedPlayerPrefs.SetInt("HPChargeNum", HPChargeNum);
		EncryptedPlayerPrefs.SetInt("mPunchSpeedLevel", mPunchSpeedLevel);
		EncryptedPlayerPrefs.SetInt("mPowerLevel", mPowerLevel);
	}
	
	public static void Load () {
		mCharacter = EncryptedPlayerPrefs.GetString("mCharacter","girl");
		COMPLETE = getBool(EncryptedPlayerPrefs.GetInt("COMPLETE",0));
		
		mCharacterLevelPercent = EncryptedPlayerPrefs.GetInt("mCharacterLevelPercent", 0);
		mRubi = EncryptedPlayerPrefs.GetInt("mRubi", 0);
		// The default is the current mMoney as text, so with no stored key the in-memory value is
		// kept; double.Parse throws if the stored text is not a number.
		mMoney = double.Parse(EncryptedPlayerPrefs.GetString("mMoney", string.Empty+mMoney));
		mHP = EncryptedPlayerPrefs.GetInt("mHP", 400);
		mGaksung = EncryptedPlayerPrefs.GetInt("mGaksung",0);
		FlshItem = getBool(EncryptedPlayerPrefs.GetInt("FlshItem",0));
		GokkangItem = getBool(EncryptedPlayerPrefs.GetInt("GokkangItem",0));
		PillItem = getBool(EncryptedPlayerPrefs.GetInt("PillItem",0));
		KeyItem = getBool(EncryptedPlayerPrefs.GetInt("KeyItem",0));
		BombItem = EncryptedPlayerPrefs.GetInt("BombItem", 5);
		HPChargeNum = EncryptedPlayerPrefs.GetInt("HPChargeNum", 20);
		mPunchSpeedLevel = EncryptedPlayerPrefs.GetInt("mPunchSpeedLevel", 1);
		mPowerLevel = EncryptedPlayerPrefs.GetInt("mPowerLevel", 1);
	}
	
	/// <summary>
	/// Only 1 reads as true; any other stored number reads as false.
	/// </summary>
	static bool getBool (int value) {
		return value == 1 ? true : false;
	}
	
	static void setBool (string key, bool value) {
		EncryptedPlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	/// <summary>
	/// Matches the object tag and the kind, oneshot or destroy, and returns the gain as text. An
	/// unknown tag, or a kind with no branch, adds nothing and returns an empty string. For
	/// example, tree with oneshot adds 1 to mMoney and returns 1$.
	/// </summary>
	public static string OneShotGainReward(string tag , string what){
		string returnValue = string.Empty;
		if(tag == "tree"){
			if(what == "oneshot"){
				mMoney += GameVar.mDesertSmallTreeReward;
				returnValue = GameVar.mDesertSmallTreeReward+"$";
			}else if(what == "destroy"){
				mMoney += GameVar.mDesertSmallTreeDestroyReward;
				returnValue = GameVar.mDesertSmallTreeDestroyReward+"$";
			}
		}else if(tag == "bigtree"){
			if(what == "oneshot"){
				mMoney += GameVar.mDesertBigTreeReward;
				returnValue = GameVar.mDesertBigTreeReward+"$";
			}else if(what == "destroy"){
				mMoney += GameVar.mDesertBigTreeDestroyReward;
				returnValue = GameVar.mDesertBigTreeDestroyReward+"$";
			}
		}else if(tag == "spider"){
			if(what =="destroy"){
				mCharacterLevelPercent += GameVar.mDesertSpiderDestroyReward;
				returnValue = GameVar.mDesertSpiderDestroyReward+"경험치";
			}
		}else if(tag == "tower"){
			if(what == "oneshot"){
				mMoney += GameVar.mGwangsanSmallTowerReward;
				returnValue = GameVar.mGwangsanSmallTowerReward+"$";
			}else if(what == "destroy"){
				mMoney += GameVar.mGwangsanSmallTowerDestroyReward;
				returnValue = GameVar.mGwangsanSmallTowerDestroyReward+"$";
			}
		}else if(tag == "bigtower"){
			if(what == "oneshot"){
				mMoney += GameVar.mGwangsanBigTowerReward;
				returnValue = GameVar.mGwangsanBigTowerReward+"$";
			}else if(what == "destroy"){
				mMoney += GameVar.mGwangsanBigTowerDestroyReward;
				returnValue = GameVar.mGwangsanBigTowerDestroyReward+"$";
			}
		}else if(tag == "goblin"){
			if(what == "destroy"){
				mCharacterLevelPercent += GameVar.mGwangsanGoblinDestroyReward;
				returnValue = GameVar.mGwangsanGoblinDestroyReward+"경험치";
			}
		}else if(tag == "zombie"){
			if(what == "destroy"){
				mCharacterLevelPercent += GameVar.mGwangsanZombieDestroyReward;
				returnValue = GameVar.mGwangsanZombieDestroyReward+"경험치";
			}
		}else if(tag == "thingoblin"){
			if(what == "destroy"){
				GameVar.UpdateMyChLevelPercent(GameVar.mDungeonGoblinDestroyReward);
				returnValue = GameVar.mDungeonGoblinDestroyReward+"경험치";
			}
		}else if(tag == "tyrant"){
			if(what == "destroy"){
				GameVar.UpdateMyChLevelPercent(GameVar.mDungeonTyrantDestroyReward);
				returnValue = GameVar.mDungeonTyrantDestroyReward+"경험치";
			}
		}else if(tag == "dungeonrock"){
			if(what == "oneshot"){
				returnValue = GameVar.mDungeonRockReward+"$";
				mMoney += GameVar.mDungeonRockReward;
			}else if(what == "destroy"){
				returnValue = GameVar.mDungeonRockDestroyReward+"$";
				mMoney += GameVar.mDungeonRockDestroyReward;
			}
		}
		
		
		
		return returnValue;
	}
	
	/// <summary>
	/// Switches to the gumtusa character and resets both upgrade levels to 1; mPunchSpeed is left
	/// unchanged.
	/// </summary>
	public static void ChangeCharacter(){

		mCharacter = "gumtusa";
		
		mPunchSpeedLevel = 1;
		mPowerLevel = 1;
	}
	
	/// <summary>
	/// Base attack power is 5 for girl, 20 for gumtusa and 0 for anything else. DesertObject adds
	/// mPowerLevel*0.5, so a level 1 gumtusa deals 20.5 per hit outside the reduced-damage gates.
	/// </summary>
	public static int IsMyPower(){
		int myPower = 0;
		if(mCharacter == "girl"){
			myPower = 5;
		}else if(mCharacter == "gumtusa"){
			myPower = 20;
		}
		return myPower;
	}
	
	public static void UpdateMyChLevelPercent(int value){
			mCharacterLevelPercent += value;
	}
	
	/// <summary>
	/// Subtracts the damage for the named source, or refills HP to 400 for HeartBottle. An unknown
	/// name changes nothing, but the death check still runs. For example, with mHP 80 a DropStar
	/// hit leaves -20 and triggers death.
	/// </summary>
	public static void UpdateMyHP(string what) {
			if(what == "DropStar"){
				mHP -= DropStarPower;
			}else if(what == "Zombie"){
				mHP -= ZombiePower;
			}else if(what == "ThinGoblin"){
				mHP -= ThinGoblinPower;
			}else if(what == "Spider"){
				mHP -= SpiderPower;
			}else if(what == "Goblin"){
				mHP -= GoblinPower;
			}else if(what == "Tyrant"){
				mHP -= TyrantPower;
			}else if(what == "HeartBottle"){
				mHP = 400;
			}else if(what == "Bullet"){
				mHP -= BulletPower;
			}
			
			// On death the experience percent loses 10 only when at least 10 is held, so this step
			// never takes it below zero. The gate becomes menu, and HP is reset to 400 for the
			// next run.
			if(mHP <= 0){
				JUST_DIE = true;
				if(mCharacterLevelPercent >= 10){
				mCharacterLevelPercent -= 10;
				}
				mGate = "menu";
				Application.LoadLevel("MenuScene");
				mHP = 400;
			}
	}
	
	
}
