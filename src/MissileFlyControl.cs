using UnityEngine;
using GameCommon;

/// <summary>
/// The player's missile: homes on a target or flies straight ahead; the first enemy it reaches is
/// destroyed together with the missile. It gives up after existTime seconds.
/// </summary>
public class MissileFlyControl : MonoBehaviour {

	private Transform target;
	private float speed = 10;
	private float existTime = 3;

	public void FollowMove (Transform target) {
		this.target = target;
	}

	public void DirectMove () {
		target = null;
	}

	void Update () {
		existTime -= Time.deltaTime;
		if (existTime <= 0) {
			Destroy(gameObject);
			return;
		}
		// A target destroyed by another missile reads as null, so this one flies on straight.
		Vector3 dir = target ? (target.position - transform.position).normalized : Vector3.forward;
		transform.position += dir * speed * Time.deltaTime;
		foreach (Collider col in Physics.OverlapSphere(transform.position, 0.5f, 1 << (int)VLayer.npc)) {
			ScenceInteractItem obj = col.GetComponent<ScenceInteractItem>();
			if (obj != null && (obj.InnerData.type == InteractItemType.enemy_watermelon || obj.InnerData.type == InteractItemType.enemy_eggplant || obj.InnerData.type == InteractItemType.GiantWatermelon)) {
				Destroy(obj.gameObject);
				Destroy(gameObject);
				return;
			}
		}
	}
}
