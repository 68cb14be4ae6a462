/*
 * Plays a two-second scripted tiger run chosen by SaveDataManager.TigerMoveType. Type 0 runs 1.05
 * units toward negative z. Type 1 resets the rotation and runs 1.05 toward positive z. Any other
 * value does nothing. iTween calls the matching end method on this object, which sets a finish
 * flag in SaveDataManager. The forward end returns to the stand animation and removes only this
 * component, while the backward end destroys the whole object.
 */
using UnityEngine;
using System.Collections;

public class TigerMoveControl : MonoBehaviour {

	void Start () {
		if(SaveDataManager.TigerMoveType == 0){
			gameObject.GetComponent<PlayerAnimationController>().RunAnimation();
			
			Hashtable args = new Hashtable();
			args.Add("time", 2f);
			args.Add("easeType", iTween.EaseType.linear);
			args.Add("oncomplete", "OnMoveForwardEnd");
			args.Add("oncompletetarget", gameObject);
			args.Add("z", transform.position.z - 1.05f);
			iTween.MoveTo(gameObject, args);
		}
		else if(SaveDataManager.TigerMoveType == 1){
			
			transform.rotation = Quaternion.identity;
			gameObject.GetComponent<PlayerAnimationController>().RunAnimation();
			
			Hashtable args = new Hashtable();
			args.Add("time", 2f);
			args.Add("easeType", iTween.EaseType.linear);
			args.Add("oncomplete", "OnMoveBackEnd");
			args.Add("oncompletetarget", gameObject);
			args.Add("z", transform.position.z + 1.05f);
			iTween.MoveTo(gameObject, args);
		}
	}
	void OnMoveForwardEnd(){
		SaveDataManager.TigerMoveForwardFinish = 1;
		gameObject.GetComponent<PlayerAnimationController>().StandAnimation();
		Destroy(this);
	}
	
	void OnMoveBackEnd(){
		SaveDataManager.TigerMoveBackFinish = 1;
		Destroy(gameObject);
	}
}
