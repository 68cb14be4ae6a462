/*
 * Purchase panel: CloseButton hides it, Initial starts the SDK, and Buy1 requests product 0 with
 * no completion callback.
 */
using UnityEngine;

public class UI_Buy : UIBase
{
    protected override void OnShow()
    {
        base.OnShow();
    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name=="CloseButton")
        {
            Hide();
        }
        else if (clickedObj.name == "Initial")
        {
            JavaCommunication.Instance.InitSDK();
        }
        else if (clickedObj.name=="Buy1")
        {
            JavaCommunication.Instance.Purchase(0, null);
        }
        else if (clickedObj.name == "Buy2")
        {
            
        }
    }

}
