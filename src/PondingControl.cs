using UnityEngine;

/// <summary>
/// Water pool: stepping in slows a player running at the normal 3.0 to 1.5; stepping out restores the
/// default speed if it is still the pool's.
/// </summary>
public class PondingControl : MonoBehaviour {

	private PlayerBehaviour pb;

	public void OnStepWater () {
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		if (pb.PawnContorl.moveSpeed == 3.0f) {
			pb.PawnContorl.moveSpeed = 1.5f;
		}
	}

	public void OutStepWater () {
		if (pb && pb.PawnContorl.moveSpeed == 1.5f) {
			pb.PawnContorl.MoveDefault();
		}
	}
}
