// Stand-ins for the plug-ins the scripts call: WebViewObject (gree/unity-webview) and
// SocialConnector (anchan828/social-connector). No browser or share sheet here: they print
// the address and the text they were given. Also the imported-but-unused outside namespaces.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    bool visible;
    string url;

    public void Init(Action<string> cb = null, string ua = null)
    {
    }

    public void LoadURL(string url)
    {
        this.url = url;
        Console.WriteLine("WebView: " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
        if (v && !visible) { Console.WriteLine("WebView shown: " + url); }
        visible = v;
    }
}

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url)
        {
            Console.WriteLine("Share: " + text + " " + url);
        }
    }
}

namespace DG.Tweening { internal class Placeholder { } }
namespace SimpleJSON { internal class Placeholder { } }
namespace MiniJSON { internal class Placeholder { } }
