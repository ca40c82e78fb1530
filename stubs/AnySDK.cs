// Stand-in for the AnySDK plug-in (init and in-app payment): nothing is paid; every payment answers kPayFail.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace anysdk
{
    public enum AnySDKIAPPayResultCode
    {
        kPaySuccess = 0,
        kPayFail = 1,
        kPayCancel = 2,
        kPayNetworkError = 3,
        kPayProductionInforIncomplete = 4
    }

    public class AnySDK
    {
        static readonly AnySDK instance = new AnySDK();
        public static AnySDK getInstance() { return instance; }
        public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer) { }
    }

    public class AnySDKIAP
    {
        static readonly AnySDKIAP instance = new AnySDKIAP();
        string listener;
        string method;

        public static AnySDKIAP getInstance() { return instance; }

        public void setListener(MonoBehaviour gameObject, string functionName)
        {
            listener = gameObject.name;
            method = functionName;
        }

        /// <summary>The answer comes a frame later, as the native side's message to the live object of the listener's name would.</summary>
        public void payForProduct(Dictionary<string, string> info, string pluginId)
        {
            var to = GameObject.Find(listener).GetComponent<MonoBehaviour>();
            to.StartCoroutine(Answer(to, method));
        }

        static IEnumerator Answer(MonoBehaviour to, string functionName)
        {
            yield return null;
            to.SendMessage(functionName, "code=" + (int)AnySDKIAPPayResultCode.kPayFail + "&msg=pay failed");
        }
    }

    public static class AnySDKUtil
    {
        /// <summary>Reads an answer of the form key=value&amp;key=value.</summary>
        public static Dictionary<string, string> stringToDictionary(string value)
        {
            return value.Split('&').Select(pair => pair.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
        }
    }
}
