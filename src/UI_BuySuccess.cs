/*
 * Confirmation panel for a purchase or reward. It shows firework particles and either a fit sprite
 * or an item sprite with a count. OnShow raises the render queue of two particle groups and OnHide
 * sets them back. The confirm button refreshes coins, closes UI_Gift and closes this panel. Hiding
 * then offers a chain of gifts, unless the pay flag marks an OpenFit or taoZhuang purchase.
 */
using System;
using UnityEngine;

public class UI_BuySuccess : UIBase
{
    public UISprite Thing;
    public UISprite ThisAlta;
    UIAtlas previousAtlas;
    public UILabel ThingNum;
    public GameObject[] ParicalLihua;
    public UISprite receiveText;
    public UISprite buyText;
    public UILabel buySucThingNum;
    public UISprite buySucThing;
    public UISprite buySucFit;
    private System.Action<bool> _callback;
    /// <summary>
    /// Render queue for the first particle group while shown; the second group uses 3010, and both
    /// go back to 3000 on hide.
    /// </summary>
    int MotifyRenderQuene = 3015;
    static System.Action<bool> jd;
    static System.Action<bool> je;
    static System.Action<bool> jf;
    static System.Action<bool> jg;
    public static void Thinglist(System.Action<bool> callback = null)
    {
    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_BuySucRightBtn")
        {//点击领（购）取按钮
            // Confirming always closes UI_Gift as well, before the close below offers the next gift.
            UIManager.Instance.CloseUI("UI_Gift", false);
            // A taoZhuang purchase also sends ZZGUpLevel. Both branches refresh the coin display
            // and close this panel, which runs OnHide and its gift chain.
            if (UI_SelFit.PayFlag == (int)UI_SelFit.eGiftFlag.taoZhuang)
            {
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.UIEventNotify(UIEventType.ZZGUpLevel, true);
                UIManager.Instance.CloseUI("UI_BuySuccess", false);
            }
            else
            {

                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.Instance.CloseUI("UI_BuySuccess", false);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The queue is set on sharedMaterial, so it changes for every renderer using that
        // material. This is why OnHide must set it back to 3000.
        for (int i = 0; i < ParicalLihua[0].transform.childCount; i++)
        {
            ParicalLihua[0].transform.GetChild(i).GetComponent<Renderer>().sharedMaterial.renderQueue = MotifyRenderQuene;//左羽毛
        }
        for (int i = 0; i < ParicalLihua[1].transform.childCount; i++)
        {
            ParicalLihua[1].transform.GetChild(i).GetComponent<Renderer>().sharedMaterial.renderQueue = 3010;
        }

        Debuger.Log(_parameterExtend != null ? _parameterExtend.ToString() : "null");
        // The parameter is either "FitBuySuccess" or "spriteName,count". A null parameter leaves
        // the sprites and count as they were.
        if (_parameterExtend != null)
        {
            if (_parameterExtend == (object)"FitBuySuccess")
            {
                buySucThingNum.gameObject.active = false;
                buySucThing.gameObject.active = false;
                receiveText.active = false;
                buySucFit.gameObject.active = true;
                buyText.active = true;
                // This branch hides the item sprite and count and shows the fit sprite. It also
                // sets Gift_Fit_Status to 1, which OnHide reads when choosing between the Fit and
                // Super offers.
                SaveDataManager.setRoleLevel(101, 1);
                SaveDataManager.Gift_Fit_Status=1;


            }
            else
            {
                // For example, "UI_BuyScu_Coin,3000" gives param[0] = "UI_BuyScu_Coin" and
                // param[1] = "3000". The string needs a comma, because param[1] is read below.
                string[] param = _parameterExtend.ToString().Split(',');
                // The length check keeps Substring(0, 9) in range.
                if (param[0].Length >= 9)
                {
                    // Names starting with UI_BuyScu come from ThisAlta's atlas. The previous atlas
                    // is kept in previousAtlas so other names can switch back to it.
                    if (param[0].Substring(0, 9) == "UI_BuyScu")
                    {
                        if (Thing.atlas != ThisAlta.atlas)
                            previousAtlas = Thing.atlas;
                        Thing.atlas = ThisAlta.atlas;

                        // The sprite is changed only if the atlas has that name; otherwise the
                        // previous sprite stays.
                        if (Thing.atlas.GetSprite(param[0])!=null)
                        {
                            Thing.spriteName = param[0];
                        }
                        

                    }
                    else
                    {
                        if (previousAtlas != null)
                        {
                            Thing.atlas = previousAtlas;
                        }
                        if (Thing.atlas.GetSprite(param[0])!=null)
                        {
                            Thing.spriteName = param[0];
                        }
                    }
                }
                else
                {
                    if (previousAtlas != null)
                    {
                        Thing.atlas = previousAtlas;
                    }
                    if (Thing.atlas.GetSprite(param[0])!=null)
                    {
                        Thing.spriteName = param[0];
                    }
                    
                }
                // Resizes the sprite to the native size of the chosen sprite.
                Thing.MakePixelPerfect();
                ThingNum.text = param[1];
            }
            


        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        for (int i = 0; i < ParicalLihua[1].transform.childCount; i++)
        {
            ParicalLihua[1].transform.GetChild(i).GetComponent<Renderer>().sharedMaterial.renderQueue = 3000;
        }
        for (int i = 0; i < ParicalLihua[0].transform.childCount; i++)
        {
            ParicalLihua[0].transform.GetChild(i).GetComponent<Renderer>().sharedMaterial.renderQueue = 3000;//左羽毛
        }
        // The gift chain runs for every hide except after an OpenFit or taoZhuang purchase.
        if (UI_SelFit.PayFlag != (int)UI_SelFit.eGiftFlag.OpenFit && UI_SelFit.PayFlag != (int)UI_SelFit.eGiftFlag.taoZhuang)
        {
            // The first time through, Guide_TaskProgress goes from 0 to 1 before the chain starts,
            // so later hides take the else branch. Each gift's callback opens the next one
            // (Beginner, then Experience, then SuperValue). A true flag only adds an event log.
            if (SaveDataManager.Guide_TaskProgress == 0)
            {
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "领取登录奖励");
                SaveDataManager.Gift_Beginner_Status = 1;
                SaveDataManager.Guide_TaskProgress = 1;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "新手礼包反馈");
                UI_Gift.Show("Beginner", (b) =>
                {
                    if (b)
                    {
                        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "領取新手礼包");
                    }
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "体验礼包反馈");
                    UI_Gift.Show("Experience", (bb) =>
                    {
                        if (bb)
                        {
                            JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "在该位置购买体验礼包");
                        }
                        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "超值礼包反馈");
                        UI_Gift.Show("SuperValue", (bbb) =>
                        {
                            if (bbb)
                            {
                                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "在该位置购买超值礼包");
                            }
                            // The last gift hands over to the finger guide on the menu and sets
                            // FingerGuide_Task to 11.
                            UIManager.Instance.ShowUI("UI_Guide_Finger", null);
                            UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Menu");
                            SaveDataManager.FingerGuide_Task=11;
                            return;
                        });
                        return;
                    });
                    return;
                });

            }
            else
            {
                // Later hides offer SuperValue only while Gift_SuperValue_Status is 0, and then a
                // Fit or Super gift.
                SaveDataManager.Guide_TaskProgress = -1;
                if (SaveDataManager.Gift_SuperValue_Status == 0)
                {
                    UI_Gift.Show("SuperValue", (b) =>
                    {
                        // At most one gift is shown, because the three conditions exclude each
                        // other. If only Fit is unclaimed, Fit is shown; if only Super is
                        // unclaimed, Super is shown. If both are unclaimed, Random.Range(0, 100) <
                        // 50 picks Fit for 50 of its 100 values. If both are claimed, nothing is
                        // shown.
                        if(SaveDataManager.Gift_Fit_Status==0&&SaveDataManager.Gift_Super_Status==1)
                        {
                            UI_Gift.Show("Fit", null);
                        }
                        else if(SaveDataManager.Gift_Fit_Status==1&&SaveDataManager.Gift_Super_Status==0)
                        {
                            UI_Gift.Show("Super", null);
                        }
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            if (UnityEngine.Random.Range(0, 100) < 50)
                            {
                                UI_Gift.Show("Fit", null);
                            }
                            else
                            {
                                UI_Gift.Show("Super", null);
                            }
                        }
                        return;
                    });
                }
                else
                {
                    

                    // This is the same Fit or Super choice, made directly when SuperValue was
                    // already claimed.
                    if(SaveDataManager.Gift_Fit_Status==0&&SaveDataManager.Gift_Super_Status==1)
                    {
                        UI_Gift.Show("Fit", null);
                    }
                    else if(SaveDataManager.Gift_Fit_Status==1&&SaveDataManager.Gift_Super_Status==0)
                    {
                        UI_Gift.Show("Super", null);
                    }
                    if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                    {
                        if (UnityEngine.Random.Range(0, 100) < 50)
                        {
                            UI_Gift.Show("Fit", null);
                        }
                        else
                        {
                            UI_Gift.Show("Super", null);
                        }
                    }
                }
                
            }
        }
        
    }
    // Update is called once per frame
    void Update()
    {

    }
}
