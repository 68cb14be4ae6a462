using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Black hole: the player is pulled along the points in eMoveTo, where touches are ignored, then runs
/// again; this stays on the player until then, so a second black hole does not stack.
/// </summary>
public class BlackHoleControl : MonoBehaviour {

	private float speed = 6;

	public void Begin (List<Vector3> worldPoints) {
		PlayerBehaviour pb = GetComponent<PlayerBehaviour>();
		pb.SetState((long)PlayerState.eMoveTo);
		gameObject.AddComponent<PathMoveControl>().MoveWorldBySpeed(speed, worldPoints, () => {
			pb.SetState((long)PlayerState.eRun);
			Destroy(this);
		}, false);
	}
}
