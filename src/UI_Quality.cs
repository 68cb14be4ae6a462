/*
 * Settings panel that turns clicks, matched by the clicked object's name, into global state: the
 * quality level in RuntimeGlobalValue, the music and sound-effect switches in AudioController, and
 * a jump to the about screen. On show it pauses role audio, closes the task panel and checks the
 * toggle whose position matches the stored quality level. The Low, Normal and High buttons then
 * write that level back.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Quality : UIBase {

    /// <summary>
    /// The order must match the QualityLevel enum, so that a toggle's index equals the integer
    /// value of its level; OnShow relies on this to check the current level.
    /// </summary>
    public List<UIToggle> toggles = new List<UIToggle>();

    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();

        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.Instance.CloseUI("UI_TaskAndAchieve");

        int qa = (int)RuntimeGlobalValue.QALevel;
        // A level with no matching toggle (an index at or past Count) leaves every toggle
        // unchanged instead of throwing.
        if (qa < toggles.Count)
        {
            toggles[qa].value = true;
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "CloseButton")
        {
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            Hide();
        }
        else if (clickedObj.name == "UI_Quality_Low")
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.Low;
        }
        else if (clickedObj.name == "UI_Quality_Normal")
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.Normal;
        }
        else if (clickedObj.name == "UI_Quality_High")
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.High;
        }
        else if(clickedObj.name == "UI_Quality_AboutGame")
        {
            UIManager.Instance.CloseUI("UI_Quality");
            UIManager.Instance.ShowUI("UI_AboutGame");
        }
        else if (clickedObj.name == "UI_Quality_Story")
        {
        }
        else if (clickedObj.name == "UI_Quality_Music")
        {
            // Music and effects use separate flags: turning music off stops playback and clears
            // IsPlayBackAudio, while the effect toggle only changes IsPlayPlayerAudio and calls
            // Stop(false).
            if (clickedObj.GetComponent<UIToggle>().isChecked)
            {
                AudioController.Instance.IsPlayBackAudio = true;
                AudioController.Instance.Play(GameCommon.SoundID.OtherEntrance);
                Debuger.Log("开音乐了么？");
            }
            else
            {
                AudioController.Instance.Stop();
                AudioController.Instance.IsPlayBackAudio = false;
            }
        }
        else if(clickedObj.name == "UI_Quality_MusicEffect")
        {
            if (clickedObj.GetComponent<UIToggle>().isChecked)
            {
                AudioController.Instance.IsPlayPlayerAudio = true;
            }
            else
            {
                AudioController.Instance.Stop(false);
                AudioController.Instance.IsPlayPlayerAudio = false;
            }
        }
    }
}
