using UnityEngine;
using GameCommon;

/// <summary>
/// Auto-missile power-up for existTime seconds: after 1 s it fires every 0.7 s, homing on enemies
/// ahead within radius 5, or firing three straight missiles when none qualify.
/// </summary>
public class TransformMissileControl : MonoBehaviour {

	private float existTime = 15;
	private float time;
	private float radius = 5.0f;
	public GameObject effectObj;
	
	// Use this for initialization
	void Start () {

		if(GameFlow.Instance.LocalPlayerObj && SaveDataManager.CurrentRoleID < 100){
			// Roles with an id of 100 or more keep the default 15 s lifetime.
			existTime = SaveDataManager.GetRoleIDDuration(SaveDataManager.CurrentRoleID);
		}

		EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (o) => {
			effectObj = o;
		});
		InvokeRepeating("ProduceMissle", 1f, 0.7f);
		Destroy(this, existTime);
	}

	void OnDestroy(){
		if(effectObj)
			Destroy(effectObj);
	}

	void ProduceMissle(){
		if(GameFlow.Instance.LocalPlayerObj){
			// Layer mask for the npc layer (level objects) only.
			int whatIsEnemy = 1 << (int)VLayer.npc;
			Collider[] cols = Physics.OverlapSphere(transform.position,radius,whatIsEnemy);
			int mCount = 0;
			foreach(Collider col in cols){
				ScenceInteractItem obj = col.GetComponent<ScenceInteractItem>();
				// Colliders that carry a FlyObjControl are skipped.
				if(obj != null && col.GetComponent<FlyObjControl>() == null){
					if(obj.InnerData.type == InteractItemType.enemy_watermelon || obj.InnerData.type == InteractItemType.enemy_eggplant || obj.InnerData.type == InteractItemType.GiantWatermelon){
						// Only enemies with a larger z than the launcher are targeted, so each
						// qualifying enemy gets its own missile.
						if(obj.gameObject.transform.position.z > transform.position.z){
							AudioController.Instance.Play(SoundID.ROBOT_Launch01);
							Vector3 _newPosition = new Vector3(transform.position.x, transform.position.y + 0.5f,transform.position.z + 0.6f); 
							ScenceInteractItem _MissileItem = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.missile,_newPosition);
							_MissileItem.gameObject.AddComponent<MissileFlyControl>().FollowMove(obj.gameObject.transform);
							mCount ++;
						}
					}
				}
			}
			// When no target was found, three straight missiles are spawned at heights +0.2, +0.5
			// and +0.8, with one launch sound.
			if(mCount <= 0){
				AudioController.Instance.Play(SoundID.ROBOT_Launch01);
				for(int i = 0; i < 3; i++){
					Vector3 _newPosition = new Vector3(transform.position.x, transform.position.y + 0.2f + 0.3f * i ,transform.position.z + 0.6f);
					ScenceInteractItem _MissileItem = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.missile,_newPosition);
					_MissileItem.gameObject.AddComponent<MissileFlyControl>().DirectMove();
				}
			}
		}

		// The player's death stops the repeating fire before existTime runs out.
		if(GameFlow.Instance.LocalPlayerStatus == (int)PlayerState.eDead){
			Destroy(this);
		}
	}
}
