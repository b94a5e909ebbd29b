/*
 * Bridges the game to an Android payment plugin through the current Unity activity. Purchase,
 * OrderCheck and CyclePay call Java methods on that activity, and OrderResult, OrderCheckResult
 * and CyclePayResult parse the JSON replies into the nested info classes. Replies with error code
 * "0" raise the matching public event with a goods ID or coin count. Charge requests and successes
 * are also reported to analytics, whose session starts in Awake and ends on pause or quit.
 */
using System;
using UnityEngine;

public class SDKControl : MonoBehaviour {
    private const string Id = "YOUR_PAY_APP_ID";
    private const string Key = "YOUR_PAY_APP_KEY";

    public static SDKControl Instance;

    private AndroidJavaClass jc;
    /// <summary>
    /// jc and jo are set only on Android, in Start, so any payment call that uses jo needs that
    /// platform and must come after Start.
    /// </summary>
    private AndroidJavaObject jo;

    /// <summary>
    /// Raised with the goods ID of a successful purchase; Global subscribes to it while its gold
    /// display is shown.
    /// </summary>
    public Action<string> PaySuccessEvent;
    public Action<string> CyclePaySuccessEvent;
    public Action<string> OrderCheckSuccessEvent;

    private class Info {
        public string strAppId;
        public string strCPGameZone;
        public string strCPOrderId;
        public string strGoodsId;
        public string strUserOpenId;
        public string strErrorMsg;
        public string iErrorCode;
    }

    private class OrderCheckInfo {
        public string strAppId;
        public string strCPOrderId;
        public string strGoodsId;
        public string strErrorMsg;
        public string iErrorCode;
    }

    private class CycleInfo {
        public string cycleCPOrderId;
        public string strUserOpenId;
        public string strCoinCount;
        public string strErrorMsg;
        public string iErrorCode;
    }

    public TDGAAccount Account;

    private void Awake() {
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "辣椒内购");
        Account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        Instance = this;
    }

    private void Start()
    {
        Debugger.Log("111111111创建SDK");
        if (Application.platform == RuntimePlatform.Android)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            InitSDK();
        }
    }

    private void InitSDK()
    {
        Debugger.Log("111111111初始化");
        jo.Call("Init", new object[] { Id, Key });
        Debugger.Log("111111111初始化完成");
    }

    public void Purchase(string id, float prize, int num, int virtualCurrencyAmount) {
        Debugger.Log("11111111111 支付");
        // The order ID is the current tick count plus a fixed suffix, e.g. 123 ticks give
        // "123Sampleworks"; the same ID goes to analytics and to the plugin.
        string orderId = DateTime.Now.Ticks.ToString() + "Sampleworks";
        TDGAVirtualCurrency.OnChargeRequest(orderId, id.ToString(), prize, "CNY", virtualCurrencyAmount, "辣椒内购");
        jo.Call("Pay", new object[] { orderId, id, prize, num });
    }

    private void OrderResult(string data) {
        Debugger.Log("11111111111 支付成功");
        Info info = JsonUtility.FromJson<Info>(data);
        Debugger.Log(data);
        // iErrorCode is a string, so only the exact text "0" counts as success; a null parse
        // result also stops here.
        if (info == null || info.iErrorCode != "0") {
            Debugger.Log("11111111111 支付是失败的");
            return;
        }
        TDGAVirtualCurrency.OnChargeSuccess(info.strCPOrderId);
        if (PaySuccessEvent != null) {
            PaySuccessEvent(info.strGoodsId);
        }
    }

    public void OrderCheck(string orderId)
    {
        Debugger.Log("11111111111 查询支付");
        jo.Call("OrderCheck", new object[] { orderId });

    }

    private void OrderCheckResult(string data)
    {
        Debugger.Log("11111111111 查询支付成功");
        OrderCheckInfo info = JsonUtility.FromJson<OrderCheckInfo>(data);
        Debugger.Log(data);
        if (info.iErrorCode == "0")
        {
            if (OrderCheckSuccessEvent != null)
            {
                OrderCheckSuccessEvent(info.strGoodsId);
            }
        }
        else
        {
            Debugger.Log("11111111111 支付是失败的");
        }
    }

    public void CyclePay() {
        TDGAVirtualCurrency.OnChargeRequest(string.Empty, "包月", 0, "CNY", 0, "辣椒支付");
        Debugger.Log("11111111111 包月");
        jo.Call("CyclePay", new object[] { });
    }

    private void CyclePayResult(string data) {
        Debugger.Log("11111111111 包月成功");
        CycleInfo info = JsonUtility.FromJson<CycleInfo>(data);
        Debugger.Log(data);
        if (info == null || info.iErrorCode != "0") {
            Debugger.Log("11111111111 支付是失败的");
            return;
        }
        // Reports success with the same empty order ID that CyclePay used in its request.
        TDGAVirtualCurrency.OnChargeSuccess(string.Empty);
        if (CyclePaySuccessEvent != null) {
            CyclePaySuccessEvent(info.strCoinCount);
        }
    }

    /// <summary>
    /// Ends the analytics session when the app pauses and starts a new one when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            TalkingDataGA.OnEnd();
        }
        else {
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "辣椒包月");
        }
    }


    private void OnApplicationQuit()
    {
        TalkingDataGA.OnEnd();
    }
}
