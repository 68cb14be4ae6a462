/*
 * Runs a purify sequence. The object tilts to -90 on x and rises 0.5 over two seconds, then emits
 * an effect three times, two seconds apart. It then tilts back and descends before setting
 * TigerPurifyFinish and removing itself. The stages chain through iTween oncomplete callbacks and
 * InvokeRepeating, so each stage starts only when the previous one has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TigerPurifyControl : MonoBehaviour {
	
	private List<GameObject> EffectList;
	
	private int EffectRepeatTimes;
	
	// Use this for initialization
	void Start () {
		
		EffectList = new List<GameObject>();
		
		EffectRepeatTimes =0;
		
		gameObject.GetComponent<PlayerAnimationController>().JumpFlyAnimation();
		
		Hashtable args1 = new Hashtable();
		args1.Add("time", 2f);
		args1.Add("easeType", iTween.EaseType.linear);
		args1.Add("oncomplete", "OnRotateEnd");
		args1.Add("oncompletetarget", gameObject);
		args1.Add("x", -90);
		iTween.RotateTo(gameObject, args1);
		
		Hashtable args2 = new Hashtable();
		args2.Add("time", 2f);
		args2.Add("easeType", iTween.EaseType.linear);
		args2.Add("y", transform.position.y + 0.5f);
		iTween.MoveTo(gameObject, args2);
	}
	
	void OnRotateEnd(){
		// The first tick fires at once, so the three effects land at 0, 2 and 4 seconds after the
		// rise.
		InvokeRepeating("OnUpdate",0,2);
	}

	void OnPurifyEnd(){
		gameObject.GetComponent<PlayerAnimationController>().StandAnimation();
		SaveDataManager.TigerPurifyFinish = 1;
		Destroy(this);
	}

	void OnUpdate(){
		
		EffectAssetManager.CreateEffect("effect_citie_all", transform.TransformPoint(Vector3.zero),
		                                (o) => {
			GameObject.Destroy(o, 2f);
		});
		EffectRepeatTimes ++;
		Debuger.Log("OnUpdate RepeatTimes : " + EffectRepeatTimes);
		// On the third effect, the reverse tweens start and the repeating stops, so OnPurifyEnd
		// runs once, about two seconds later.
		if(EffectRepeatTimes == 3){
			
			Hashtable args1 = new Hashtable();
			args1.Add("time", 2f);
			args1.Add("easeType", iTween.EaseType.linear);
			args1.Add("oncomplete", "OnPurifyEnd");
			args1.Add("oncompletetarget", gameObject);
			args1.Add("x", 0);
			iTween.RotateTo(gameObject, args1);
			
			Hashtable args2 = new Hashtable();
			args2.Add("time", 2f);
			args2.Add("easeType", iTween.EaseType.linear);
			args2.Add("y", transform.position.y - 0.5f);
			iTween.MoveTo(gameObject, args2);
			CancelInvoke("OnUpdate");
		}
	}
}
