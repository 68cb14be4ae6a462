/*
 * Changes the player's speed while on a water cart. OnStepCart turns a speed of exactly 3 into
 * -0.7. OutStepCart starts SpeedTranstion, which calls MoveDefault after 0.1 s.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class WatercartControl : MonoBehaviour {
	
	private PlayerBehaviour pb;

	// Use this for initialization
	void Start () {
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
	}
	
	/// <summary>
	/// Adds an invisible box under the same parent, with the cart's collider center and a height
	/// 0.5 shorter.
	/// </summary>
	void MakeRoad(){
		GameObject road = GameObject.CreatePrimitive(PrimitiveType.Cube);
		road.transform.parent = gameObject.transform.parent;
		road.transform.position = gameObject.transform.position;
		road.renderer.enabled = false;
		road.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size + new Vector3(0,-0.5f,0);
		road.GetComponent<BoxCollider>().center = gameObject.GetComponent<BoxCollider>().center;
	}
	
	public void OnStepCart(){
		// Stepping back on before the restore runs keeps the cart's speed.
		StopCoroutine("SpeedTranstion");
		if(pb.PawnContorl.moveSpeed == 3.0f){
			pb.PawnContorl.moveSpeed = -0.7f;
		}
	}
	public void OutStepCart(){
		if(pb.PawnContorl.moveSpeed == -0.7f){
			StartCoroutine("SpeedTranstion");
		}
	}
	
	IEnumerator SpeedTranstion(){
		yield return new WaitForSeconds(0.1f);
		pb.PawnContorl.MoveDefault();
	}
}
