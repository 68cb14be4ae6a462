/*
 * End-of-run results screen. OnShow copies finalScore, finalMeter, highScore and goldCoin from a
 * Dictionary<string,int> into labels, and it hides the again button while FingerGuide_Task is 111.
 * Menu goes back to UI_Menu, while Again opens UI_Ready and UI_Coin. Hiding sets the game state to
 * Start and reports a task change.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Balance : UIBase
{
    public UILabel Score;
    public UILabel Meter;
    public UILabel HighScore;
    public UILabel Coin;
    public UILabel GetNum1;
    public UILabel GetNum2;
    public UIButton againBtn;
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "MenuButton")
        {
            UIManager.Instance.ShowUI("UI_Menu", null);
            UIManager.Instance.CloseUI("UI_Balance", false);
        }
        if (clickedObj.name == "AgainButton") 
        {
            UIManager.Instance.ShowUI("UI_Ready", null);
            UIManager.Instance.ShowUI("UI_Coin", null);
            UIManager.Instance.CloseUI("UI_Balance", false);
        }
    }

    protected override void OnShow()
    {
        // All four keys must be present, or the dictionary indexer throws KeyNotFoundException.
        Dictionary<string, int> param = (Dictionary<string, int>)_parameterExtend;
        Score.text = param["finalScore"].ToString();
        Meter.text = param["finalMeter"].ToString();
        HighScore.text = param["highScore"].ToString();
        Coin.text = param["goldCoin"].ToString();
        base.OnShow();

        if (SaveDataManager.FingerGuide_Task == 111)
        {
            againBtn.gameObject.active = false;
        }
        else
        {
            againBtn.gameObject.active = true;
        }
    }
    protected override void OnHide()
    {
        GameFlow.Instance.SetState((long)GameState.Start);
        _parameterExtend = null;
        // The task value is the last digit of the shown score: a score text of "1234" gives
        // Substring(3, 1), which is "4", so 4 is passed.
        GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.QuestRush6Times,int.Parse(Score.text.Substring(Score.text.Length-1, 1)));
        base.OnHide();
    }
}
