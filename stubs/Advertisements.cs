// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that is ready once
// initialized and always plays to the end, printed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported { get { return true; } }
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode) { initialized = true; }
        public static bool isReady(string zoneId) { return initialized; }
        public static void Show(string zoneId, ShowOptions options)
        {
            Engine.Output("[ad] video " + zoneId + " finished");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
