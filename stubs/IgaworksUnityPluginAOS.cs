// Stand-in for the IGAWorks ad and analytics plug-in (IgaworksUnityPluginAOS): prints its calls.
// The offerwall opens and closes at once; there is no completed offer unless a test adds one.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class IgaworksUnityPluginAOS
{
    public delegate void onGetRewardInfo(string campaignkey, string campaignname, string quantity, string cv, string rewardkey);
    public delegate void onDidGiveRewardItemRequestResult(string rewardkey);
    public delegate void onClosedOfferwallPage();

    public static onGetRewardInfo OnGetRewardInfo;
    public static onDidGiveRewardItemRequestResult OnDidGiveRewardItemRequestResult;
    public static onClosedOfferwallPage OnClosedOfferwallPage;

    static readonly List<string[]> completedOffers = new List<string[]>();

    /// <summary>For a test's own call only: an offer that the user completed, waiting for its reward.</summary>
    public static void CompleteOffer(string campaignName, int quantity)
    {
        int n = completedOffers.Count + 1;
        completedOffers.Add(new[] { "campaign" + n, campaignName, "" + quantity, "cv" + n, "reward" + n });
    }

    static void Print(string call) { Engine.Output("[ad] igaworks " + call); }

    public static void InitPlugin() { Print("InitPlugin"); }

    public static class Common
    {
        public static void startApplication() { Print("startApplication"); }
        public static void startSession() { Print("startSession"); }
        public static void endSession() { Print("endSession"); }
        public static void setUserId(string userId) { Print("setUserId " + userId); }
        public static void setClientRewardEventListener() { }

        public static void getClientPendingRewardItems()
        {
            Print("getClientPendingRewardItems");
            foreach (var o in completedOffers.ToList())
                if (OnGetRewardInfo != null) OnGetRewardInfo(o[0], o[1], o[2], o[3], o[4]);
        }

        public static void didGiveRewardItem(string cv, string rewardkey)
        {
            Print("didGiveRewardItem " + rewardkey);
            completedOffers.RemoveAll(o => o[4] == rewardkey);
            if (OnDidGiveRewardItemRequestResult != null) OnDidGiveRewardItemRequestResult(rewardkey);
        }
    }

    public static class Adpopcorn
    {
        public static void setAdpopcornOfferwallEventListener() { }
        public static void setSensorLandscapeEnable(bool enable) { }

        public static void openOfferwall()
        {
            Print("offerwall opened");
            Print("offerwall closed");
            if (OnClosedOfferwallPage != null) OnClosedOfferwallPage();
        }
    }
}
