/*
 * Shows a timed offer with up to three action buttons (relay, ghost, sprint), chosen by a type
 * string. The player's choice is reported through a string callback. ShowPro packs the type and
 * callback into the dictionary that OnShow reads back from _parameterExtend. Static flags record
 * which actions were taken, and an offer whose action is already taken closes as soon as it is
 * shown, until ClearUserCount resets the flags. OnHide stops the countdown and hides every button
 * group, so each show starts with no group visible.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_ActionPro : UIBase
{
    public UIButton actionRelay;
    public UIButton actionGhost;
    public UIButton actionSprint;
    public UIGrid itemGrid;
    public UISlider[] slider;
    private System.Action<string> _callback;
    /// <summary>
    /// These are static, so they outlast each show and every instance. A value of 1 marks an action
    /// as taken and 0 as still on offer; only ClearUserCount sets them back to 0.
    /// </summary>
    private static int relayCount = 0;
    private static int ghostCount = 0;
    private static int sprintCount = 0;
    protected override void OnShow()
    {
        base.OnShow();
        // The buttons are enabled again here because a timeout in ProProgress disables all three.
        actionRelay.enabled = true;
        actionGhost.enabled = true;
        actionSprint.enabled = true;
        Dictionary<string, object> d = (Dictionary<string, object>)_parameterExtend;
        _callback = (System.Action<string>)d["callback"];
        // The type string picks which groups appear. "actionSprint" is refused once sprint is
        // taken, while "actionGhost", "actionRelay" and "both" are refused once either ghost or
        // relay is taken. Any other type shows no group but still runs the countdown.
        if (d["type"].ToString() == "actionSprint")
        {

           

            if (sprintCount == 1)
            {
                 
                UIManager.Instance.CloseUI("UI_ActionPro", false);
            }
            else
            {
                actionSprint.transform.parent.gameObject.SetActive(true);
                // The sprint offer sets the collider to 156 by 156, while the other offers set it
                // to 10000 by 10000.
                this.gameObject.GetComponent<BoxCollider>().size = new Vector3(156, 156, 1);   
            }

        }
        else if (d["type"].ToString() == "actionGhost")
        {
            if (ghostCount == 1||relayCount==1)
            {
                UIManager.Instance.CloseUI("UI_ActionPro", false);
            }
            else
            {
                actionGhost.transform.parent.gameObject.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }
        else if (d["type"].ToString() == "actionRelay")
        {
            if (ghostCount == 1||relayCount==1)
            {
                UIManager.Instance.CloseUI("UI_ActionPro", false);
            }
            else
            {
                actionRelay.transform.parent.gameObject.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }
        else if (d["type"].ToString() == "both")
        {
            if (ghostCount == 1||relayCount==1)
            {
                UIManager.Instance.CloseUI("UI_ActionPro", false);
            }
            else
            {
                actionRelay.transform.parent.gameObject.SetActive(true);
                actionGhost.transform.parent.gameObject.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }
        // The grid lays itself out again after the groups above were switched on.
        itemGrid.repositionNow = true;
        for (int i = 0; i < slider.Length; i++)
        {
            slider[i].value=1;
        }
        // Each tick takes 0.01 off every slider. Going from 1 down to 0.05 takes 95 ticks, about
        // 6.65 seconds at 0.07 s each. An offer closed at once above starts no countdown.
        if (IsShowing)
            InvokeRepeating("ProProgress", 0, 0.07f);

    }
    /// <summary>
    /// Packs the type and callback into the dictionary that OnShow reads. A null callback is
    /// allowed, since every call in this class checks it first.
    /// </summary>
    public static void ShowPro(string type, System.Action<string> callback = null)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["type"] = type;
        d["callback"] = callback;
        UIManager.Instance.ShowUI("UI_ActionPro", d);
    }
    protected override void OnHide()
    {
        base.OnHide();
        this.CancelInvoke("ProProgress");
        actionSprint.transform.parent.gameObject.SetActive(false);
        actionGhost.transform.parent.gameObject.SetActive(false);
        actionRelay.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Button names map to callback strings: ActionRelay to "relay", StartSprint to "sprint" and
    /// GhostDrug to "ghost". The callback runs before Hide, and the flag is set after it.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "ActionRelay")
        {
            if (_callback != null) { _callback("relay"); }
            Hide();
            relayCount = 1;
        }
        else if (clickedObj.name == "StartSprint")
        {
            if (_callback != null) { _callback("sprint"); }
            Hide();
            sprintCount = 1;
        }
        else if (clickedObj.name == "GhostDrug")
        {
            if (_callback != null) { _callback("ghost"); }
            Hide();
            ghostCount = 1;
        }
    }
    /// <summary>
    /// Runs while the offer is showing. The first slider found at or below 0.05 ends the offer as a
    /// timeout, which calls back with an empty string.
    /// </summary>
    void ProProgress()
    {
        for (int i = 0; i < slider.Length; i++)
        {
            slider[i].value-=0.01f;
            if (slider[i].value <= 0.05)
            {
                if (_callback != null) { _callback(""); }
                actionRelay.enabled = false;
                actionGhost.enabled = false;
                actionSprint.enabled = false;
                // A timeout marks sprint as taken, so later sprint offers close at once, but ghost
                // and relay stay on offer.
                sprintCount = 1;
                Hide();
                // One timeout per tick, however many sliders reached it.
                break;
            }
        }
    }
    /// <summary>
    /// Puts all three actions back on offer.
    /// </summary>
    public static void ClearUserCount()
    {
        relayCount = 0;
        ghostCount = 0;
        sprintCount = 0;
    }

}
