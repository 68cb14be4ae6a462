using UnityEngine;

/// <summary>
/// Rabbit transformation: the pickup sets the status to eRabbit; after existTime seconds the status goes
/// back to the player's current state and this removes itself.
/// </summary>
public class RabbitControl : MonoBehaviour {

	private float existTime = 8;
	private float time;

	void Update () {
		time += Time.deltaTime;
		if (time > existTime) {
			GameFlow.Instance.LocalPlayerStatus = (int)GetComponent<PlayerBehaviour>().CurrentState;
			Destroy(this);
		}
	}
}
