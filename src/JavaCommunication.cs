using System;

/// <summary>
/// 与平台 SDK 的桥：计费走 PaymentSdk，统计打点走 AnalyticsSdk。
/// </summary>
public class JavaCommunication
{
    private static JavaCommunication _instance;
    public static JavaCommunication Instance
    {
        get
        {
            if (_instance == null)
                _instance = new JavaCommunication();
            return _instance;
        }
    }

    public void InitSDK()
    {
        PaymentSdk.Init();
    }

    /// <summary>
    /// 购买计费点 index，结果交给 onResult：0 为支付成功，其他为失败。
    /// </summary>
    public void Purchase(int index, Action<int> onResult)
    {
        PaymentSdk.Purchase(index, (int result) =>
        {
            if (onResult != null)
                onResult(result);
        });
    }

    public void OnTDEvent(string category, string action, string label)
    {
        AnalyticsSdk.Track(category, action, label);
    }
}
