using UnityEngine;

/// <summary>
/// Flies a coin to a target in about flyTime seconds and then stays on it, so the target's touch picks
/// the coin up through the normal trigger path.
/// </summary>
public class FlyObjControl : MonoBehaviour {

	private Transform target;
	private float flyTime;

	public void FlyCoinMove (Transform target, float flyTime) {
		this.target = target;
		this.flyTime = flyTime;
	}

	void Update () {
		if (!target) {
			Destroy(gameObject);
			return;
		}
		// Aims at the middle of the player rather than its feet.
		Vector3 to = target.position + Vector3.up * 0.5f - transform.position;
		float k = flyTime > Time.deltaTime ? Time.deltaTime / flyTime : 1;
		flyTime -= Time.deltaTime;
		transform.position += to * k;
	}
}
