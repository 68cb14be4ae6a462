using UnityEngine;
using GameCommon;

/// <summary>
/// A timed invincibility added to the player; it removes itself after existTime seconds.
/// </summary>
public class ShieldControl : MonoBehaviour {		
	
	public InteractItemType ControlType;	
	float time;
	float existTime = 5;
	GameObject effectObj;
	
	void Start () 
	{		
		if (GameFlow.Instance.LocalPlayerObj)
		{
			// The default ControlType is the first enum value, so a plain AddComponent, as in
			// RelayControl, turns on no invincibility or effect and only waits 5 seconds.
			if (ControlType == InteractItemType.InteractItemType_Shield)
			{
				(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;				
				EffectAssetManager.CreateEffect("effect_hudun_all", GameFlow.Instance.LocalPlayerObj.transform, (go)=>{effectObj=go;});	
			}
			else if (ControlType == InteractItemType.InteractItemType_Dream)
			{
				existTime = 6;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
		if (time > existTime)
		{
			if (effectObj) Destroy(effectObj);
			// The Dream and silver shields never turned invincibility on, so they leave it as it is.
			if (ControlType != InteractItemType.InteractItemType_Dream && ControlType != InteractItemType.ShieldSilver)
				(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;			
			Destroy(this);
		}
	}
}
