using UnityEngine;
using GameCommon;

/// <summary>
/// Turns the traps within range ahead of the player into copper coins at once, then removes itself.
/// </summary>
public class FullScreenCoinControl : MonoBehaviour {

	private float range = 15;
	private static InteractItemType[] traps = {InteractItemType.InteractItemType_Monster, InteractItemType.Organ6,
		InteractItemType.Organ29, InteractItemType.Organ30, InteractItemType.Organ31, InteractItemType.Organ35};

	// Awake, not Start: a revive places the player in the trap that killed it, and the trap must be gone
	// before this frame's touches.
	void Awake () {
		foreach (Collider col in Physics.OverlapSphere(transform.position + Vector3.forward * (range / 2), range / 2 + 1, 1 << (int)VLayer.npc)) {
			ScenceInteractItem item = col.GetComponent<ScenceInteractItem>();
			if (item != null && item.transform.position.z > transform.position.z - 1 && System.Array.IndexOf(traps, item.InnerData.type) >= 0)
				item.ChangeItemType(InteractItemType.FireCoinCollider, 0);
		}
		Destroy(this);
	}
}
