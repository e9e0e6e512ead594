// Stand-in for the phone's Android activity (a device, and the billing service behind BuyItem):
// what AndroidManager reaches as currentActivity. It prints what the phone would show and answers
// the game as the phone does, by UnitySendMessage to the object AndroidManager.
using UnityEngine;

public static class PhoneActivity
{
    /// <summary>The answer to isNetWorkTimeAuto: "1", automatic time on; a test may set "0".</summary>
    public static string NetworkTimeAuto = "1";
    public static bool InputDialogOpen { get; private set; }
    static bool payNext;

    /// <summary>For a test's own call only: the next BuyItem is paid.</summary>
    public static void PayNextPurchase() { payNext = true; }

    /// <summary>The user's answer to the input dialog.</summary>
    public static void Type(string text)
    {
        if (!InputDialogOpen) { Debug.LogError("no input dialog is open"); return; }
        InputDialogOpen = false;
        Answer("showInputDialogResult", text);
    }

    static void Answer(string method, string text) { AndroidJavaClass.UnitySendMessage("AndroidManager", method, text); }

    internal static void Call(string method, object[] args)
    {
        string text = args.Length > 0 ? "" + args[0] : "";
        switch (method)
        {
            case "showToast": Engine.Output("[toast] " + text); break;
            case "showDialog": Engine.Output("[dialog] " + text); break;
            case "showBigDialog": Engine.Output("[dialog] " + text + ": " + args[1]); break;
            case "dismissDialog": Engine.Output("[dialog] (dismissed)"); break;
            case "showInputDialog": InputDialogOpen = true; Engine.Output("[input] " + text); break;
            case "isNetWorkTimeAuto": Answer("isNetWorkTimeAuto_result", NetworkTimeAuto); break;
            case "quitApplication": Answer("ApplicationQuit", ""); break;
            case "BuyItem":
                if (payNext) { payNext = false; Answer("PurchaseOk", text); Answer("PurchaseResult", "ok"); }
                else { Answer("PurchaseCancel", text); Answer("PurchaseResult", "cancel"); }
                break;
            default: Debug.LogError("the activity has no method " + method); break;
        }
    }
}
