/// <summary>
/// Holds only the purchase-entry flags UI_BuySuccess reads; 0 means the purchase did not come from the outfit or fit entry.
/// </summary>
public class UI_SelFit : UIBase
{
    public static int PayFlag;

    public enum eGiftFlag
    {
        taoZhuang = 1,  // 套装
        OpenFit = 2,
    }
}
