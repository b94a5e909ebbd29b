// Stands in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the
// Java payment plug-in behind it: the activity takes Init, Pay, OrderCheck and CyclePay and answers
// a frame later by SendMessage to the object named SDKControl. It answers unpaid; only a test's own
// call to AnswerPaid makes it answer paid.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args) =>
            Debug.LogError("AndroidJavaObject: no Java method " + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className_;
        public AndroidJavaClass(string className) { className_ = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            className_ == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)PaymentActivity.Current : null;
    }

    public sealed class PaymentActivity : AndroidJavaObject
    {
        internal static readonly PaymentActivity Current = new PaymentActivity();
        static bool paid_;
        string appId_ = "";

        /// <summary>For a test's own call only: later answers say paid (true) or unpaid (false).</summary>
        public static void AnswerPaid(bool paid) { paid_ = paid; }

        public override void Call(string methodName, params object[] args)
        {
            Debug.Log("[payment] " + methodName + " " + string.Join(" ", args));
            string code = paid_ ? "0" : "1";
            string message = paid_ ? "" : "payment not completed";
            switch (methodName)
            {
                case "Init":
                    appId_ = (string)args[0];
                    break;
                case "Pay":
                    Answer("OrderResult", new Dictionary<string, string> {
                        ["strAppId"] = appId_, ["strCPGameZone"] = "", ["strCPOrderId"] = (string)args[0],
                        ["strGoodsId"] = (string)args[1], ["strUserOpenId"] = SystemInfo.deviceUniqueIdentifier,
                        ["strErrorMsg"] = message, ["iErrorCode"] = code });
                    break;
                case "OrderCheck":
                    Answer("OrderCheckResult", new Dictionary<string, string> {
                        ["strAppId"] = appId_, ["strCPOrderId"] = (string)args[0], ["strGoodsId"] = "",
                        ["strErrorMsg"] = message, ["iErrorCode"] = code });
                    break;
                case "CyclePay":
                    Answer("CyclePayResult", new Dictionary<string, string> {
                        ["cycleCPOrderId"] = "", ["strUserOpenId"] = SystemInfo.deviceUniqueIdentifier,
                        ["strCoinCount"] = "0", ["strErrorMsg"] = message, ["iErrorCode"] = code });
                    break;
                default:
                    base.Call(methodName, args);
                    break;
            }
        }

        static void Answer(string message, Dictionary<string, string> fields)
        {
            string json = JsonSerializer.Serialize(fields);
            Engine.Later(() => GameObject.Find("SDKControl")?.SendMessage(message, json));
        }
    }
}
