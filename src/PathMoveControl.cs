using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves its GameObject through world points at a fixed speed, then calls back and removes itself.
/// </summary>
public class PathMoveControl : MonoBehaviour {

	private float speed;
	private List<Vector3> points;
	private System.Action onEnd;
	private int index;

	/// <summary>
	/// Knocks an item away: its collider goes off, it flies up and to a random side (sideways) or up and
	/// ahead, and is destroyed when the short flight ends.
	/// </summary>
	public static void FlyOff (GameObject item, bool sideways) {
		Collider c = item.GetComponent<Collider>();
		if (c) c.enabled = false;
		Vector3 p = item.transform.position;
		Vector3 away = sideways ? (Random.value < 0.5f ? Vector3.left : Vector3.right) : Vector3.forward;
		item.AddComponent<PathMoveControl>().MoveWorldBySpeed(15, new List<Vector3> {p + Vector3.up * 2 + away, p + Vector3.up * 3 + away * 3}, () => {
			Destroy(item);
		}, false);
	}

	public void MoveWorldBySpeed (float speed, List<Vector3> worldPoints, System.Action onEnd, bool orienttopath) {
		this.speed = speed;
		points = worldPoints;
		this.onEnd = onEnd;
		index = 0;
	}

	void Update () {
		float step = speed * Time.deltaTime;
		while (index < points.Count) {
			Vector3 to = points[index] - transform.position;
			if (to.magnitude > step) {
				transform.position += to.normalized * step;
				return;
			}
			// The point is reached within this frame's step; the rest of the step goes on to the next.
			transform.position = points[index++];
			step -= to.magnitude;
		}
		Destroy(this);
		if (onEnd != null) onEnd();
	}
}
