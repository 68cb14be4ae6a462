/// <summary>
/// 只留下 UI_BuySuccess 读取的购买入口标记；0 表示不是从套装或合体入口购买。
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
