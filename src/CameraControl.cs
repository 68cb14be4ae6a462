using UnityEngine;

/// <summary>
/// Camera trigger, on the follow camera: for moveTime seconds the camera keeps its place behind the
/// player but swings out to the side and back, then the follow camera takes over again.
/// </summary>
public class CameraControl : MonoBehaviour {

	private float moveTime = 2;
	private float time;
	private Vector3 swing = new Vector3(2, 1, 0);
	private Vector3 rel;

	public void Begin (ScenceInteractItem item) {
		RuntimeGlobalValue.FollowCamera.enabled = false;
		rel = transform.position - GameFlow.Instance.LocalPlayerObj.transform.position;
	}

	void Update () {
		time += Time.deltaTime;
		GameObject p = GameFlow.Instance.LocalPlayerObj;
		if (time >= moveTime || !p) {
			RuntimeGlobalValue.FollowCamera.enabled = true;
			Destroy(this);
			return;
		}
		float k = time < moveTime / 2 ? time : moveTime - time;
		transform.position = p.transform.position + rel + swing * k;
	}
}
