/*
 * Grants a timed sprint in endless mode. Start turns on invincibility, attaches a shield effect
 * and adds 3 to the local player's move speed. OnDestroy undoes all three. Update removes the
 * component after existTime seconds, or as soon as the game leaves endless mode.
 */
using UnityEngine;
using GameCommon;

public class StartSprintControl : MonoBehaviour {
	private float time;
	private float existTime = 5f;
	private GameObject effectObj;
	private PlayerBehaviour pb;

	// Use this for initialization
	void Start () {
		if(GameFlow.Instance.LocalPlayerObj) {
			(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;
			EffectAssetManager.CreateEffect("hudun_01",transform,(o)=>{
				effectObj = o;
			});
			pb=GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
			pb.PawnContorl.moveSpeed += 3;
		}
	}
	void Update(){
		time += Time.deltaTime;
		if (time > existTime){
			Destroy(this);
		}
		if(GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)
		{
			Destroy(this);
			return;
		}
	
	}
	void OnDestroy(){
		// Without a player at Start no boost was added, so none is taken off.
		if(pb)
			pb.PawnContorl.moveSpeed -= 3;
		// If the subtraction leaves a negative speed, it is reset to 3 rather than to zero.
		if(pb && pb.PawnContorl.moveSpeed < 0)
			pb.PawnContorl.moveSpeed = 3;
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
		if(effectObj)
			GameObject.Destroy(effectObj);
	}
}
