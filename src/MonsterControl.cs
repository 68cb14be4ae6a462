using UnityEngine;

/// <summary>
/// Monster: paces sideways across the track, turning every second.
/// </summary>
public class MonsterControl : MonoBehaviour {

	private float time;
	private float speed = 1;

	void Update () {
		time += Time.deltaTime;
		// Starts in the middle of its walk, so it paces half a unit either side of where it was placed.
		transform.position += Vector3.right * ((time % 2 < 0.5f || time % 2 >= 1.5f ? speed : -speed) * Time.deltaTime);
	}
}
