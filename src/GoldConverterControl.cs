using UnityEngine;
using GameCommon;

/// <summary>
/// Coin converter: for existTime seconds, copper and silver coins ahead within radius become gold
/// (one-coin) pickups.
/// </summary>
public class GoldConverterControl : MonoBehaviour {

	private float existTime = 8;
	private float time;
	private float radius = 10;

	void Update () {
		foreach (Collider col in Physics.OverlapSphere(transform.position, radius, 1 << (int)VLayer.npc)) {
			ScenceInteractItem item = col.GetComponent<ScenceInteractItem>();
			if (item != null && item.transform.position.z > transform.position.z
				&& (item.InnerData.type == InteractItemType.FireCoinCollider || item.InnerData.type == InteractItemType.FireCoinCollider4))
				item.ChangeItemType(InteractItemType.FireCoinCollider1, 0);
		}
		time += Time.deltaTime;
		if (time > existTime) Destroy(this);
	}
}
