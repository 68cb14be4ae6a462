using System;

/// <summary>
/// Bridge to the platform SDKs: billing through PaymentSdk, analytics events through AnalyticsSdk.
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
    /// Buys billing point index and hands the result to onResult: 0 is paid, anything else failed.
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
