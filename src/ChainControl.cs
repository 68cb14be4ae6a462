using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Conveyor: the player rides P_ChainingState, pointed along each leg of the path in turn, and runs
/// again after the last point. Leaving the state some other way (dying) just removes this.
/// </summary>
public class ChainControl : MonoBehaviour {

	private List<Vector3> points;
	private int index;
	private PlayerBehaviour pb;
	private P_ChainingState state;

	public void Begin (List<Vector3> worldPoints) {
		points = worldPoints;
		index = 1;
		pb = GetComponent<PlayerBehaviour>();
		state = pb.GetState((long)PlayerState.eChaining) as P_ChainingState;
		state.SetParam(Leg());
		pb.SetState((long)PlayerState.eChaining);
	}

	void Update () {
		if (pb.CurrentState != (long)PlayerState.eChaining) {
			Destroy(this);
			return;
		}
		// The leg's end is passed once the player is beyond it along the leg.
		if (Vector3.Dot(transform.position - points[index], Leg()) >= 0) {
			if (++index < points.Count) {
				state.SetParam(Leg());
			} else {
				pb.SetState((long)PlayerState.eRun);
				Destroy(this);
			}
		}
	}

	Vector3 Leg () {
		return (points[index] - points[index - 1]).normalized;
	}
}
