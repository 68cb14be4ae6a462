/*
 * Turns the local player into a flying robot along a path. MoveInWorldSpace stores the path, time
 * and callback, then starts TransformAndFly. That coroutine plays a transform effect, swaps to the
 * robot model after 0.2 s, sets the fly state and invincibility, and starts an iTween path move.
 * When the move ends, OnMoveEnd restores the model, run state and vulnerability, invokes the
 * callback and removes this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

public class TransformFlyControl : MonoBehaviour
{
	public float flyTime;
	public List<Vector3> flyPoints;
	public System.Action _callback;
	public PlayerBehaviour pb;
	private int RoleID;
	
	private string playerModel;
	private bool orientToPath;
	
	public void MoveInWorldSpace (float time, List<Vector3> points, System.Action callback, bool orienttopath = false)
	{
		// A nonzero relay role takes precedence over the current role for both the model and the
		// effect name.
		if(SaveDataManager.RelayRoleID != 0)
		{
			RoleID  = SaveDataManager.RelayRoleID;
		}else{
			RoleID  = SaveDataManager.CurrentRoleID;
		}

		flyTime = time;
		_callback = callback;
		flyPoints = points;
		orientToPath = orienttopath;
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		playerModel = RoleAssetmanager.Instance.GetRoleData(RoleID);
		StartCoroutine("TransformAndFly");
	}
	
	private IEnumerator TransformAndFly ()
	{	
		string effectName = "bbt_bs_an0" + RoleID + "_all";
		EffectAssetManager.CreateEffect(effectName, pb.transform.position,(o) => {
			Object.Destroy(o, 2.5f);
		});
		yield return new WaitForSeconds(0.2f);
		pb.ChangePlayerModel(playerModel + "_robot");
		pb.SetState((long)PlayerState.eFly);
		
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;
		
		Hashtable args = new Hashtable();
		args.Add("path", flyPoints.ToArray());
		args.Add("time", flyTime);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnMoveEnd");
		args.Add("orienttopath", orientToPath);
		// With movetopath false, iTween adds no extra segment from the current position to the
		// first path point.
		args.Add("movetopath", false);
		iTween.MoveTo(gameObject, args);
	}
	
	void OnMoveEnd ()
	{
		string effectName = "bbt_bs_xiaoshi_all";
		EffectAssetManager.CreateEffect(effectName, pb.transform,(o) => {
			Object.Destroy(o, 1.0f);
		});
		pb.ChangePlayerModel(playerModel);
		pb.SetState((long)PlayerState.eRun);
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
		if (_callback != null)
			_callback();
		Destroy(this);
	}

}
