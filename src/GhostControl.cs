using UnityEngine;

/// <summary>
/// Ghost-potion revive: the dead player gets up at getDeadPos and runs on, invincible for existTime
/// seconds. PlayerBehaviour.RelayOrGhostState is true while this is present; dying again removes it.
/// </summary>
public class GhostControl : MonoBehaviour {

	public Vector3 getDeadPos = Vector3.zero;
	private float existTime = 5;
	private float time;

	void Start () {
		transform.position = getDeadPos;
		EffectAssetManager.CreateEffect("effect_fuhuo", getDeadPos, (o) => {
			EffectAssetManager.DestroyEffect(o, 1f);
		});
		Mode().invincible = true;
		// Resume moves the camera back to the player and sets it running.
		Mode().Resume(GetComponent<PlayerBehaviour>());
	}

	void Update () {
		time += Time.deltaTime;
		if (time > existTime) Destroy(this);
	}

	void OnDestroy () {
		Mode().invincible = false;
	}

	G_EndlessMode Mode () {
		return GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode;
	}
}
