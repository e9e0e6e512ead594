/*
 * Sets up rewarded video, an interstitial, two offerwall plugins and Google Play Games, and
 * exposes button handlers for a video reward, the offerwalls, in-app purchases through
 * AndroidManager and leaderboards. Offerwall rewards arrive through two callbacks that share
 * get_quantity, temp_quantity and get_rewardkey. mOnGetRewardInfo sums each reward and confirms
 * it, and mOnDidGiveRewardItemRequestResult credits the total once for each new reward key.
 * Closing the offerwall requests pending rewards, which feed the same chain.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;


public class ChargeManager : MonoBehaviour {

	private InterstitialAd interstitial;
    public GameObject Messagepop;

	/// <summary>
	/// get_quantity holds the reward still to be credited, and temp_quantity keeps a copy of it for
	/// the message.
	/// </summary>
	private int get_quantity = 0;
	private int temp_quantity = 0;
	private string get_rewardkey = string.Empty;

	void Awake () {
		if(Advertisement.isSupported) {
		    Advertisement.allowPrecache = true;		
		    Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}	
		else {
		    Debug.Log("Platform not supported");
		}

        IgaworksUnityPluginAOS.Common.setClientRewardEventListener();
        IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
	
		// The reward delegates are wired in Awake, so they are in place before Start or any button
		// opens an offerwall.
		IgaworksUnityPluginAOS.OnGetRewardInfo = new IgaworksUnityPluginAOS.onGetRewardInfo(mOnGetRewardInfo);
		IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult = new IgaworksUnityPluginAOS.onDidGiveRewardItemRequestResult(mOnDidGiveRewardItemRequestResult);
	}

	void Start () {
		GooglePlayGames.PlayGamesPlatform.Activate();

		this.interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
 		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);	

        IgaworksUnityPluginAOS.Common.setUserId(SystemInfo.deviceUniqueIdentifier);
        IgaworksUnityPluginAOS.Adpopcorn.setSensorLandscapeEnable(true);
        IgaworksUnityPluginAOS.OnClosedOfferwallPage = new IgaworksUnityPluginAOS.onClosedOfferwallPage(mOnClosedOfferwallPage);

        //루비충전소
        TnkAd.Plugin.Instance.setUserName(SystemInfo.deviceUniqueIdentifier);
        TnkAd.Plugin.Instance.queryPoint("tnkhandler");
	}

    /// <summary>
    /// Checked every frame, so the interstitial is shown as soon as it finishes loading.
    /// </summary>
    void LateUpdate() {
		if(this.interstitial.IsLoaded()) {
			this.interstitial.Show();			
		}
    }
    
    //스윕밤2개
    public void charge_movie() {
        // If no video is ready, the call does nothing and shows no message.
        if(Advertisement.isReady("rewardedVideo")) {
            Advertisement.Show("rewardedVideo", new ShowOptions {
                pause = true, 
	            resultCallback = result => {   
                    // Only a Finished result, not a skipped or failed one, grants the two bombs.
                    if(result.ToString() == "Finished") {
                		GameVar.BombItem += 2;
                        Messagepop.SetActive(true);
                        Messagepop.SendMessage("SetText", "스윕밤 2개획득");
	  			        GameVar.Save();
                    }
                } 
            });             
        }
    }
    
    //룬지리수집 
    public void charge_offewall01() {

        // The counters are reset before opening, so leftovers from an earlier session are not
        // added to this one.
        get_quantity = 0;
        temp_quantity = 0;
        IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
    }

    //광고참여 
    public void charge_offewall02() {
        TnkAd.Plugin.Instance.popupAdList("루비 충전소", "tnkhandler");
    }

    public void rank() { 
        // Signs in first if needed. On success it reports scores and opens the leaderboard; on
        // failure it shows a message.
        if(!Social.localUser.authenticated) {
	        Social.localUser.Authenticate((bool success) => {
	            if(success) {
					ReportScore();
					((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI();				
	            } else {
                    Messagepop.SetActive(true);
                    Messagepop.SendMessage("SetText", "failed to login..");
	            }            
	        });        
        } else {
			ReportScore();
			((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI();				
        }
    }
    
 

    public void buy() {
    	AndroidManager.Instance.Buy("product_01");
   	}
    
	public void buy01() {
    	AndroidManager.Instance.Buy("product_02");
	}
   
    private void ReportScore() {
        Social.ReportScore(GameVar.mCharacterLevelPercent, "YOUR_LEADERBOARD_ID_LEVEL", (bool success_score) => {
        });

        Social.ReportScore(GameVar.mGaksung, "YOUR_LEADERBOARD_ID_GAKSUNG", (bool success_score) => {
        });

		// Speed and power are reported as 0 unless the character is "gumtusa".
		int SpeedScore = 0;
		int PowerScore = 0;
		
		if(GameVar.mCharacter.Equals("gumtusa")) {
			SpeedScore = GameVar.mPunchSpeedLevel;
			PowerScore = GameVar.mPowerLevel;
		}

        Social.ReportScore(SpeedScore, "YOUR_LEADERBOARD_ID_SPEED", (bool success_score) => {
        });

        Social.ReportScore(PowerScore, "YOUR_LEADERBOARD_ID_POWER", (bool success_score) => {
        });
    }

	/// <summary>
	/// int.Parse throws on a non-numeric quantity. Example: rewards of 10 and then 5 leave
	/// get_quantity at 15.
	/// </summary>
	private void mOnGetRewardInfo(string campaignkey, string campaignname, string quantity, string cv, string rewardkey) {
		get_quantity += int.Parse(quantity);
		temp_quantity = get_quantity;
		IgaworksUnityPluginAOS.Common.didGiveRewardItem(cv, rewardkey);
	}

	private void mOnDidGiveRewardItemRequestResult(string rewardkey) {
		// Only the last credited key is remembered, so a repeated result for the same key is not
		// credited twice. The total is added to mRubi, the message shows temp_quantity, and
		// get_quantity is then zeroed.
		if(get_rewardkey != rewardkey) {
			get_rewardkey = rewardkey;		
            Messagepop.SetActive(true);
            Messagepop.SendMessage("SetText", "루비 "+temp_quantity+"개 획득!");
            GameVar.mRubi += get_quantity;
			get_quantity = 0;
  			GameVar.Save();		    	    
		}
	}

	private void mOnClosedOfferwallPage() {
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
	}
}
