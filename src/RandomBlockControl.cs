using UnityEngine;

/// <summary>
/// The pickup dropped by a random block pops up out of it over popTime seconds, then stays.
/// </summary>
public class RandomBlockControl : MonoBehaviour {

	private float popTime = 0.3f;
	private float height = 1.3f;
	private float time;

	void Update () {
		time += Time.deltaTime;
		transform.position += Vector3.up * (height / popTime * Time.deltaTime);
		if (time >= popTime) Destroy(this);
	}
}
