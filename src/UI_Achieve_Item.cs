/*
 * Shows one achievement row whose GameObject name is its numeric id. It listens for ShowAchieve
 * broadcasts and fills itself in only when the payload's id matches its name. On a reward click it
 * claims the reward, advances the progress and asks UI_TaskAndAchieve to rebuild its items.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_Achieve_Item : UIBase
{	
	
	public UILabel Reward;
	public UILabel Finished;
	public UISprite ItemType;
	public UISprite ItemCup;
	public UIButton RewardButton;
	public UILabel ShowProgress;
	public UILabel ShowName;
	public UILabel ShowDetails;

	/// <summary>
	/// Overrides the base Init without calling it, so the row is not deactivated in Awake; the
	/// handler is removed in Dispose.
	/// </summary>
	protected override void Init ()
	{
		UIManager.RegisterUIEventHander(UIEventType.ShowAchieve,OnEvent);
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		switch (clickedObj.name)
		{
		case "RewardButton":
			int id = int.Parse(gameObject.name);
			JavaCommunication.Instance.OnTDEvent("任务与成就","成就完成情况",""  + AchieveAssetManager.Instance.GetName(id) + "领取次数");
			int rewardID = AchieveAssetManager.Instance.GetRewardID(id);
			AchieveAssetManager.Instance.DrawReward(rewardID);
			AchieveAssetManager.Instance.ChangeAchieveProgress(id);
			UIManager.Instance.GetUI("UI_TaskAndAchieve").GetComponent<UI_TaskAndAchieve>().InstantiateItem();
			break;
		}
	}

	private void OnEvent (UIEventType eventType, object param)
	{
		if (eventType == UIEventType.ShowAchieve)
		{
			Dictionary<string,string> node = (Dictionary<string,string>)param;
			if (node["id"] == gameObject.name)
			{
				NGUITools.SetActive(RewardButton.gameObject,false);
                NGUITools.SetActive(Finished.gameObject,false);
				ShowProgress.text = string.Empty;
				int id = int.Parse(gameObject.name);
				Reward.text = node["reward"];
				ShowName.text = node["name"];
				ShowDetails.text = node["details"];
				string isComplete = node["isComplete"];
				// isComplete picks the state. A value with '/', such as 3/10, shows progress; one
				// containing null shows Finished; anything else shows the reward button.
				if (isComplete.Contains("/"))
				 {
				 	ShowProgress.text = isComplete;
				}
				else if (isComplete.Contains("null")){
					
					NGUITools.SetActive(Finished.gameObject,true);		
				}
				else
				{
					NGUITools.SetActive(RewardButton.gameObject,true);
					RewardButton.enabled = true;
				}
				



				ItemType.spriteName = node["type"];
				ItemCup.spriteName = node["cup"];
			}
		}
	}

	protected override void Dispose ()
	{
		UIManager.UnregisterUIEventHander(UIEventType.ShowAchieve, OnEvent);
		base.Dispose();
	}

}
