// Stand-in for the Android host app's activity (UnityPlayer.currentActivity): it hands the player's
// identity to MainGame after each load of scene 0, takes the calls the game makes of it, records them
// and tells them on the console. Purchases are not rebuilt: nothing is ever paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class HostActivity
    {
        /// <summary>The identity the app passes in, "name@token".</summary>
        public static string identity = "";
        /// <summary>Where the calls are told; the host program points it at the console.</summary>
        public static Action<string> tell = s => Debug.Log(s);
        /// <summary>The calls the game made of the activity, by name, in order.</summary>
        public static readonly List<string> calls = new List<string>();

        /// <summary>Scene 0 was built: after MainGame.Start the app hands in the identity.</summary>
        public static void SceneLoaded(int scene)
        {
            if (scene == 0) Engine.Delay(0.1f, () => UnityPlayer.UnitySendMessage("MainGame", "getUserCode", identity));
        }

        void Told(string call, string what) { calls.Add(call); tell("[host] " + call + what); }
        void Unpaid(string call) { Told(call, ": opened the store page; nothing was paid"); }
        public void buyGoldToAPP() { Unpaid("buyGoldToAPP"); }
        public void buyVIPToAPP() { Unpaid("buyVIPToAPP"); }
        public void buyCommunityToAPP() { Unpaid("buyCommunityToAPP"); }
        public void buyTeamToAPP() { Unpaid("buyTeamToAPP"); }
        public void buyMyToAPP() { Unpaid("buyMyToAPP"); }
        public void buyMyRankAPP() { Unpaid("buyMyRankAPP"); }
        public void buyMyRedPacketAPP() { Unpaid("buyMyRedPacketAPP"); }
        public void buyChouJiangAPP() { Unpaid("buyChouJiangAPP"); }
        public void buyCueToApp() { Unpaid("buyCueToApp"); }
        public void bangDingCueToApp() { Told("bangDingCueToApp", ": no cue bound"); }
        public void buySetPhone() { Told("buySetPhone", ": no phone bound"); }
        public void share() { Told("share", ""); }
        public void vibrate() { Told("vibrate", ""); }
        public void httpVersion() { Told("httpVersion", ""); }
        public void readSensor() { tell("[host] readSensor: accelerometer samples come as PhoneStrike.bleControl"); }
        public void OnFinsh() { Told("OnFinsh", ""); Application.Quit(); }

        /// <summary>The app wraps the request for the HTTPS service and hands it back as command@param.</summary>
        public void encryption(string command, string json)
        {
            string param = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));
            UnityPlayer.UnitySendMessage("Encryption", "encryptionCallBack", command + "@" + param);
        }

        /// <summary>The app's SmartFox client has logged the player in: the app asks for the address of his bound cue.</summary>
        public void loggedIn()
        {
            encryption("DownloadMac", System.Text.Json.JsonSerializer.Serialize(new { uname = identity.Split('@')[0] }));
        }
    }
}
