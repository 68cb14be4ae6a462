using UnityEngine;
using GameCommon;

/// <summary>
/// Coin magnet on the player: coins within radius fly to it. A picked-up magnet lasts existTime
/// seconds; the one spent at the start of a run (globalGame) lasts the whole run.
/// </summary>
public class MagnetControl : MonoBehaviour {

	public bool globalGame = false;
	private float existTime = 10;
	private float time;
	private float radius = 5;
	private GameObject effectObj;

	void Start () {
		EffectAssetManager.CreateEffect("effect_citie_all", transform, (o) => {
			effectObj = o;
		});
	}

	void Update () {
		foreach (Collider col in Physics.OverlapSphere(transform.position, radius, 1 << (int)VLayer.npc)) {
			ScenceInteractItem item = col.GetComponent<ScenceInteractItem>();
			if (item != null && IsCoin(item.InnerData.type) && item.GetComponent<FlyObjControl>() == null)
				item.gameObject.AddComponent<FlyObjControl>().FlyCoinMove(transform, 0.3f);
		}
		time += Time.deltaTime;
		if (!globalGame && time > existTime) {
			if (effectObj) Destroy(effectObj);
			Destroy(this);
		}
	}

	bool IsCoin (InteractItemType t) {
		return t == InteractItemType.FireCoinCollider || t == InteractItemType.FireCoinCollider1 || t == InteractItemType.FireCoinCollider2
			|| t == InteractItemType.FireCoinCollider3 || t == InteractItemType.FireCoinCollider4;
	}
}
