using UnityEngine;

/// <summary>
/// Track missile and bomb items: they fly at the player while it is behind them, then straight on.
/// </summary>
public class MissileControl : MonoBehaviour {

	private float speed = 5;
	private Vector3 dir = Vector3.back;

	void Update () {
		if (GameFlow.Instance.LocalPlayerObj) {
			Vector3 to = GameFlow.Instance.LocalPlayerObj.transform.position + Vector3.up * 0.5f - transform.position;
			if (to.z < 0) dir = to.normalized;
		}
		transform.position += dir * speed * Time.deltaTime;
	}
}
