/*
 * Moves the player into a portal and switches the game mode. InitTransport stops the player's
 * animation. PlayAnimation then shrinks the player and pulls it onto this object, waits 1.7 s,
 * sets boss or travel mode and destroys the portal.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class TransportControl : MonoBehaviour {
	
	private PlayerBehaviour pb;
	
	private bool bossMode;

	// Use this for initialization
	void Start () {
		ScenceInteractItem item = GetComponent<ScenceInteractItem>();
		// simpleData holds a percent chance. With 30, Random.Range(0,100) gives 0 to 99, so values
		// 0 to 29 keep a boss portal and the rest destroy it. Empty data always means a travel
		// portal.
		if(!string.IsNullOrEmpty(item.InnerData.simpleData)){
			int bossChance = System.Convert.ToInt16 (item.InnerData.simpleData);
			if(Random.Range(0,100) < bossChance){
				bossMode = true;
			}else{
				Destroy(gameObject);
			}
		}else{
			bossMode = false;
		}
		
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		gameObject.GetComponent<BoxCollider>().center -= new Vector3(0,0,0.8f);
	}
	
	public void InitTransport(){
		pb.AnimStats.StopAnimation();
		StartCoroutine("PlayAnimation");
	}
	
	IEnumerator PlayAnimation(){
		

		RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
		
		iTween.ScaleTo(pb.gameObject, Vector3.zero, 2f);
		iTween.MoveTo(pb.gameObject, transform.position, 1.7f);
		pb.AnimStats.JumpAnimation06(0.5f);
		yield return new WaitForSeconds(1.7f);
		
		
		if(bossMode){
			GameFlow.Instance.SetState((long)GameState.BossMode);
			AudioController.Instance.Play(SoundID.SKILL_TRY);
		}else{
			GameFlow.Instance.SetState((long)GameState.TravelMode);
			AudioController.Instance.Play(SoundID.SKILL_TRY);
		}
		Destroy(gameObject);
	}
}
