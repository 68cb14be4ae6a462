/*
 * The close button reopens UI_Quality before hiding this window; any other clicked name is
 * ignored.
 */
using UnityEngine;

public class UI_AboutGame : UIBase
{	
	protected override void OnShow ()
	{
		base.OnShow();
	}
	
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		switch (clickedObj.name)
		{
		case "AbountCloseBtn":
			UIManager.Instance.ShowUI("UI_Quality",null);
			UIManager.Instance.CloseUI("UI_AboutGame");
			break;
		}
	}
}
