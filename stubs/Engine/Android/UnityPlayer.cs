// Stand-in for the Android side of Unity (Java com.unity3d.player.UnityPlayer): UnitySendMessage from
// a Java thread is queued and delivered on the next frame as SendMessage to the active object of that
// name; currentActivity is the host app's activity stand-in.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static HostActivity currentActivity = new HostActivity();

        public static void UnitySendMessage(string gameObjectName, string method, string text)
        {
            Engine.Post(() =>
            {
                GameObject go = GameObject.Find(gameObjectName);
                if (go == null) Debug.Log("UnitySendMessage: no object " + gameObjectName);
                else go.SendMessage(method, text);
            });
        }
    }
}
