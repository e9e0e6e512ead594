/*
 * Bridges Unity and the Android activity. Outgoing calls invoke named Java methods on the activity
 * cached in Awake, and methods such as PurchaseOk, PurchaseResult and showInputDialogResult take
 * string callbacks back from Java. Purchase callbacks add currency to GameVar and save it.
 * Nickname registration runs from showInputDialogResult into updateHttp, which starts two
 * coroutines that share the TIMEOUT flag. WaitForRequest parses the server reply and clears
 * TIMEOUT on a recognized result, while StartTimeOut shows a network error after three seconds if
 * the flag is still set.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class AndroidManager : MonoBehaviour {

	Menu aMenu;
	public string androidLog = "No Log";
	public string fps = "No fps";
	
	private static AndroidManager _instance;

	public bool character2State = false;
	public bool character3State = false;
	public bool character4State = false;
	public bool character5State = false;

	private string NickName = string.Empty;

	public string sp_rtn = string.Empty; 
	public bool TIMEOUT = true;
	public bool NetWorkAutoTime = true;
	
	public bool purchaseOk = false;
	public bool purchaseCancel = false;
	
	public string purchaseOkItemID = string.Empty;
	public string purchaseCancelItemID = string.Empty;

	public AndroidJavaObject activity;

	private GameObject YesPop; 	
	private GameObject YesNoPop; 

	/// <summary>
	/// The activity is cached once here, and every Call on it below depends on this having run
	/// first.
	/// </summary>
	void Awake() {
		AndroidJavaClass plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		activity = plugin.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	void Start () {
		aMenu = GameObject.FindGameObjectWithTag("menu_manager").GetComponent<Menu>();
	}

	/// <summary>
	/// Nothing is returned here; NetWorkAutoTime changes only when isNetWorkTimeAuto_result is
	/// invoked.
	/// </summary>
	public void isNetWorkTimeAuto() {
		this.activity.Call("isNetWorkTimeAuto");
	}
	
	/// <summary>
	/// Only the exact string "0" maps to false; any other value, including an empty string, maps to
	/// true.
	/// </summary>
	public void isNetWorkTimeAuto_result(string result) {
		if(result == "0") {
			this.NetWorkAutoTime = false;			
		} else {
			this.NetWorkAutoTime = true;
		}
	}

	public void Buy(string ItemID) {
		// Concatenating with "" turns a null ItemID into an empty string before it is passed to
		// Java.
		this.activity.Call("BuyItem", "" + ItemID);
	}
	
	public void Exit() {
		this.activity.Call("quitApplication");
	}
	
	public void ShowDialog(string content) {
		this.activity.Call("showDialog","" + content);
	}
	
	public void dismissDialog() {
		this.activity.Call("dismissDialog");
	}

	/// <summary>
	/// Uses an in-scene popup rather than a native dialog. GameObject.Find only finds active
	/// objects, so YesPopup itself must be active while its inner child is switched on.
	/// </summary>
	public void showDialogCustomOneButton(string content) {
		this.YesPop = GameObject.Find("YesPopup");
		YesPop.transform.FindChild("inner").gameObject.SetActive(true);		
		YesPop.SendMessage("SetText",content);
	}

	public void showToast(string content) {
		this.activity.Call("showToast", "" + content);
	}
	
	public void showInputDialog(string content) {
		this.activity.Call("showInputDialog","" + content);
	}
	
	public void showBigDialog(string title, string content) {
		this.activity.Call("showBigDialog","" + title, "" + content);
	}

	public void showChoiceDialog(string content, string sort) {
		this.YesNoPop = GameObject.Find("YesNoPopup");
		YesNoPop.transform.FindChild("inner").gameObject.SetActive(true);		
		YesNoPop.SendMessage("SetText",content);
		// The sort value is forwarded to the popup through SendMessage, so the popup can tell
		// which choice it is asking about.
		YesNoPop.SendMessage("SetSort",sort);
	}
	
	/// <summary>
	/// Credits the purchase by item id: "product_01" adds 50000 to mMoney and "product_02" adds 50
	/// to mRubi, each followed by a toast and an immediate save. Any other id is only recorded.
	/// </summary>
	void PurchaseOk(string ItemID) {	
		this.purchaseOkItemID = ItemID;
		if(purchaseOkItemID.Equals("product_01")) {
			GameVar.mMoney += 50000;
			showToast("던전머니 50,000원 구매완료");
			GameVar.Save();
		}
	
		if(purchaseOkItemID.Equals("product_02")) {
			GameVar.mRubi += 50;
			showToast("루비 50개 구매완료");
			GameVar.Save();
		}
	}
	
	void PurchaseCancel(string ItemID) {
		this.purchaseCancelItemID = ItemID;
	}
	
	/// <summary>
	/// Only "ok" and "cancel" set a flag. Nothing here resets either flag, so a flag that is true
	/// stays true until other code clears it.
	/// </summary>
	void PurchaseResult(string result) {
		if ("ok" == result) {
			this.purchaseOk = true;
		} else if ("cancel" == result) {
			this.purchaseCancel = true;
		}
	}
	
	void ApplicationQuit(string message) {
        Application.Quit();
    }

    void LabelLog(string message) {
        androidLog = "Log : " + message;
    }
	
	/// <summary>
	/// Non-ASCII nicknames are rejected with a popup. A valid nickname is kept in NickName, which
	/// WaitForRequest stores in PlayerPrefs on success. The nickname is URL-escaped, but the stored
	/// "best" score is appended as is.
	/// </summary>
	void showInputDialogResult(string message) {
		if(!checkUnicodeEng(message)) {
			if(GameVar.ANDROID) {
				AndroidManager.Instance.showDialogCustomOneButton("nickname is only english!.");			
			}
			
		} else {
			this.NickName = message;
			updateHttp(GameVar.server_url+"Member.jsp?p=23&nickname="+WWW.EscapeURL(message)+"&highscore="+PlayerPrefs.GetString("best"));	
		}
	}

	/// <summary>
	/// Lazy singleton: it reuses an AndroidManager already in the scene, or otherwise creates a new
	/// GameObject that carries one.
	/// </summary>
	public static AndroidManager Instance
	{
		get { 
			if(_instance == null) { 
				_instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;

				if(_instance == null) {
					GameObject container = new GameObject("AndroidManager"); 
					_instance = container.AddComponent(typeof(AndroidManager)) as AndroidManager;
				} 
			} 
			return _instance;
		}		
		
	}	
	
	/// <summary>
	/// Accepts only characters from U+0000 to U+007F. For example, "abc" returns true, and "abé"
	/// stops at its third character and returns false. An empty string returns true.
	/// </summary>
	public bool checkUnicodeEng(string argStr){
		bool result = true; 
		char[] chars = argStr.ToCharArray();

		for (int i = 0; i < chars.Length; i++){
			if ((chars[i] >= '\u0000') && (chars[i] <= '\u007F'))
				continue;
			result = false;
			break;
		}
		return result; 
	}

	public WWW updateHttp(string url) {
		WWW www = new WWW( url );
		// TIMEOUT is re-armed before both coroutines start, so a flag cleared by an earlier
		// request cannot suppress this request's timer.
		TIMEOUT = true;
		if(GameVar.ANDROID) {
			AndroidManager.Instance.ShowDialog("로딩중입니다..");	
		}
		StartCoroutine( WaitForRequest(www) );
		StartCoroutine(StartTimeOut());
		// The WWW is returned while the download is still in progress.
		return www;
	}

	/// <summary>
	/// After three seconds, a still-set flag dismisses the loading dialog and shows the error
	/// popup; the request coroutine keeps running.
	/// </summary>
	IEnumerator StartTimeOut() {		
		yield return new WaitForSeconds(3);
		
		if(TIMEOUT) {
			if(GameVar.ANDROID) {
				AndroidManager.Instance.dismissDialog();		
			}
			if(GameVar.ANDROID) {
				AndroidManager.Instance.showDialogCustomOneButton("network unstable. try again later.");
			}
		}
	}

	IEnumerator WaitForRequest(WWW www) {
	   // Suspends until the download completes.
	   yield return www;
		
	   if(GameVar.ANDROID) {
			AndroidManager.Instance.dismissDialog();
	   }

	   // check for errors
	   if (www.error == null) {
		JsonData reply = JsonMapper.ToObject(www.text);      
		sp_rtn = reply["sp_rtn"].ToString();		
	    // "0" means the nickname is taken and "1" means it was registered. Any other value shows a
	    // popup without clearing TIMEOUT.
	    if(sp_rtn == "0") {
			TIMEOUT = false; 
			if(GameVar.ANDROID) {
    			AndroidManager.Instance.showDialogCustomOneButton("Already Registered Nickname!");
			}
		} else if(sp_rtn == "1") {
			TIMEOUT = false;
			PlayerPrefs.SetString("nickname", NickName);
			GameVar.SERVER_REGISTER = true;
    		if(GameVar.ANDROID) {
    			AndroidManager.Instance.showToast("Success! One more click! and Check Your Ranking!!");
			}
		} else {
    		if(GameVar.ANDROID) {
    			AndroidManager.Instance.showDialogCustomOneButton("network is unstable.");
			}
		}
	   } else {
            // A transport error is only logged when debug is on. TIMEOUT stays set, so the timeout
            // coroutine reports it to the user.
            if(GameVar.debug) Debug.Log("WWW Error: "+ www.error);
	   }    
	} 
 
}
