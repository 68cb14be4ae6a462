using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reward-stage shooter: while shooting it fires a "paopao_gongji" bubble straight ahead every interval
/// seconds. A bubble carries a CharacterController so the birds' triggers see it, and flies range units.
/// </summary>
public class RewardMode_Shot : MonoBehaviour {

	public static RewardMode_Shot Instance;
	public float interval = 0.5f;
	private float speed = 6;
	private float range = 15;

	void Awake () {
		Instance = this;
	}

	void Start () {
		ShotStart();
	}

	public void ShotStart () {
		CancelInvoke("Shot");
		InvokeRepeating("Shot", 0, interval);
	}

	public void ShotEnd () {
		CancelInvoke("Shot");
	}

	void Shot () {
		Vector3 from = transform.position + Vector3.up * 0.5f;
		EffectAssetManager.CreateEffect("paopao_gongji", from, (o) => {
			o.AddComponent<CharacterController>();
			o.AddComponent<PathMoveControl>().MoveWorldBySpeed(speed, new List<Vector3> {from + Vector3.forward * range}, () => {
				Destroy(o);
			}, false);
		});
	}
}
