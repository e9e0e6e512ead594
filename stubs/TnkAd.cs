// Stand-in for the Tnk ad plug-in (TnkAd.Plugin): prints its calls.
using UnityEngine;

namespace TnkAd
{
    public class Plugin
    {
        public static Plugin Instance { get; } = new Plugin();

        public void setUserName(string userName) { Engine.Output("[ad] tnk setUserName " + userName); }
        public void queryPoint(string handlerName) { Engine.Output("[ad] tnk queryPoint " + handlerName); }
        public void popupAdList(string title, string handlerName) { Engine.Output("[ad] tnk popupAdList " + title); }
    }
}
