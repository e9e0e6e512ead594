// Stand-in for the Unity engine (UnityEngine): PlayerPrefs in a text file, WWW as a real HTTP GET,
// the Android bridge to the phone's activity stand-in, and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Kept in the text file that the environment variable PLAYERPREFS names (playerprefs.txt by default), written at each set.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            return values;
        }
        static void Write(string key, string value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public static void SetString(string key, string value) { Write(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Read().TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue) { return Read().TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue; }
    }

    /// <summary>A real HTTP GET, made when constructed, so it is done before the game clock moves.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text { get; } = "";
        public string error { get; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            try
            {
                var response = client.GetAsync(url).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { PhoneActivity.Call(methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        /// <summary>com.unity3d.player.UnityPlayer's currentActivity is the phone's activity stand-in.</summary>
        public T GetStatic<T>(string fieldName)
        {
            // Only this one static field is known. Any other name throws here, where Unity would
            // read the Java static field.
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject();
            throw new InvalidOperationException("no static " + className + "." + fieldName);
        }

        /// <summary>How the phone answers the game: UnitySendMessage(object, method, text).</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var target = GameObject.Find(objectName);
            if (target == null) Debug.LogError("UnitySendMessage: no object " + objectName);
            else target.SendMessage(methodName, message);
        }
    }

    public static class Social
    {
        /// <summary>
        /// This starts out null, so localUser and ReportScore throw until a platform is set. Unity
        /// falls back to a default platform instead.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
