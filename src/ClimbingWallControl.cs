using UnityEngine;

/// <summary>
/// Wall climb: P_ClimbingWallState for climbTime seconds, facing the wall's yaw afterwards, then run.
/// P_ClimbingWallState removes this when the state exits.
/// </summary>
public class ClimbingWallControl : MonoBehaviour {

	private float climbTime = 1.5f;
	private float time;
	private PlayerBehaviour pb;

	public void Begin (ScenceInteractItem item) {
		pb = GetComponent<PlayerBehaviour>();
		(pb.GetState((long)PlayerState.eClimbingWall) as P_ClimbingWallState).SetParam(Helper.ToUnityVector3(item.InnerData.rotation).y);
		pb.SetState((long)PlayerState.eClimbingWall);
	}

	void Update () {
		time += Time.deltaTime;
		if (time > climbTime) pb.SetState((long)PlayerState.eRun);
	}
}
