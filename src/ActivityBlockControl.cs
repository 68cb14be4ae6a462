using UnityEngine;

/// <summary>
/// Moving block: slides up and down by one unit, two seconds each way.
/// </summary>
public class ActivityBlockControl : MonoBehaviour {

	private float time;

	void Update () {
		time += Time.deltaTime;
		transform.position += Vector3.up * ((time % 4 < 2 ? 0.5f : -0.5f) * Time.deltaTime);
	}
}
