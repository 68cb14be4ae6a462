using UnityEngine;

/// <summary>
/// The run's HUD: distance, points and the skill button. The button's sprite carries ButtonCDControl.
/// </summary>
public class UI_Main : UIBase
{
    public UILabel Distance;
    public UILabel Points;
    public UISprite SkillBtn;

    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.ShowDisctance, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowPoints, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowSkillTransform, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.StartCDProgress, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.StopCDProgress, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.DisableMainSkill, OnEvent);
    }

    protected override void Dispose()
    {
        UIManager.UnregisterUIEventHander(UIEventType.ShowDisctance, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowPoints, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowSkillTransform, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.StartCDProgress, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.StopCDProgress, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.DisableMainSkill, OnEvent);
        base.Dispose();
    }

    protected override void OnShow()
    {
        base.OnShow();
        Distance.text = GameFlow.Instance.OneTurnData.meters.ToString();
        Points.text = GameFlow.Instance.OneTurnData.score.ToString();
        NGUITools.SetActive(SkillBtn.gameObject, true);
    }

    /// <summary>
    /// ShowPoints carries the points of a pickup or a stomp: they are added to the run here, once.
    /// A relay's new role (ShowSkillTransform) brings the skill button back.
    /// </summary>
    void OnEvent(UIEventType eventType, object param)
    {
        switch (eventType)
        {
            case UIEventType.ShowDisctance:
                Distance.text = ((int)System.Convert.ToSingle(param)).ToString();
                break;
            case UIEventType.ShowPoints:
                GameFlow.Instance.OneTurnData.score += (int)param;
                Points.text = GameFlow.Instance.OneTurnData.score.ToString();
                break;
            case UIEventType.ShowSkillTransform:
            case UIEventType.StartCDProgress:
                NGUITools.SetActive(SkillBtn.gameObject, true);
                break;
            case UIEventType.StopCDProgress:
            case UIEventType.DisableMainSkill:
                NGUITools.SetActive(SkillBtn.gameObject, false);
                break;
        }
    }

    /// <summary>
    /// The skill button gives the local player a missile launcher if it has none.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_Main_Skill")
        {
            GameObject player = GameFlow.Instance.LocalPlayerObj;
            if (player && player.GetComponent<TransformMissileControl>() == null)
            {
                player.AddComponent<TransformMissileControl>();
            }
        }
    }
}
