/*
 * Replaces the dead local player with a newly created random role and revives it near the death
 * point. Start runs three steps in a fixed order. First it reads the old player's grounded flag,
 * then destroys that player and its pets. Next it picks the revive position from that flag and
 * getDeadPos. Last it creates the new player. The SetPlayerPosition coroutine moves the new player
 * after one second and then raises reviveOK, which Update polls to resume endless mode, add a
 * ShieldControl and remove this component.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class RelayControl : MonoBehaviour
{
	PlayerBehaviour pb;
	bool isPlayGrounded;
	bool reviveOK;
	/// <summary>
	/// Must be set before Start runs, because every revive position is derived from it. The second
	/// ground search overwrites its x with 0.
	/// </summary>
	public Vector3 getDeadPos = Vector3.zero;	
	Vector3 revivePos = Vector3.zero;
	
	void Start()
	{		
		SetOldPlayer();
		GetSetPosition ();
		// The coroutine started by GetSetPosition reads pb only after its one-second wait, so
		// assigning pb here, later in the same frame, is still in time.
		SetNewPlayer();			
	}
	
	void Update()
	{
		if (reviveOK)
		{
			(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).Resume(pb);
			pb.gameObject.AddComponent<ShieldControl>();
			Destroy(this);
		}
	}
	
	void SetNewPlayer()
	{	
		// The integer upper bound is exclusive, so the role is 1, 2 or 3.
		int roleID = Random.Range(1, 4);
		SaveDataManager.RelayRoleID = roleID;
		UIManager.UIEventNotify(UIEventType.ShowSkillTransform, roleID);
		pb = GameFlow.Instance.CreateLocalPlayerByRoleID(roleID).GetComponent<PlayerBehaviour>();	
		pb.gameObject.AddComponent<AudioListener>();
		pb.gameObject.AddComponent<AudioSource>();
		AudioController.Instance.SetAudioSource(pb.gameObject);	
		pb.PawnContorl.collider.enabled = false;
		
		// 设置宠物
		int id  = SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton);
		// A pet id of 0 means no pet is set for the chosen button.
		if (id != 0)
		{
			pb.FollowPets[0] = GameFlow.Instance.CreatePetByID(id).GetComponent<PetBehaviour> ();	
		}
		UIManager.UIEventNotify(UIEventType.ShowSkillTransform, roleID);
	}	
	
	void SetOldPlayer()
	{
		PlayerBehaviour p = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		isPlayGrounded = p.PawnContorl.isGrounded;	
		for (int i = 0; i < p.FollowPets.Length ; i++) 
		{
			if (p.FollowPets [i] != null)	Destroy (p.FollowPets[i].gameObject);
		}
		Destroy(GameFlow.Instance.LocalPlayerObj);	
		AudioController.Instance.Play(SoundID.MoneyFall, false);
	}
	
	void GetSetPosition()
	{			
		if (isPlayGrounded)
		{
			revivePos = getDeadPos;
			StartCoroutine("SetPlayerPosition");
		}
		else
		{
			bool have = false;
			RaycastHit hit ;
			
			for (int i= 0;i <40; i++)
			{	
				// Integer division: i = 0..39 steps z by one every two iterations, covering
				// offsets 0 to 19 ahead of the death point, each ray cast from 300 above.
				Vector3 pos = getDeadPos + new Vector3(0,300,i /2);
				
				if (Physics.Raycast(pos, Vector3.down,out hit, 10000))
				{	
					// Hits on the player and npc layers are skipped; SetCollider puts interact items on
					// the npc layer, so no revive spot lands on a coin or trap.
					if (hit.transform.gameObject.layer == (int)VLayer.npc || hit.transform.gameObject.layer == (int)VLayer.player)
					continue;
					have = true;				
					revivePos = hit.point + Vector3.up * 0.1f;					
					StartCoroutine("SetPlayerPosition");
					break;
				}
			}		
			if (have)	return;
			
			// 从更靠右边的位置探测, 有向右偏离五条线的可能
			getDeadPos = new Vector3(0, getDeadPos.y, getDeadPos.z);
			// With 160 iterations this search covers z offsets 0 to 79.
			for (int i= 0;i <160; i++)
			{	
				Vector3 pos = getDeadPos + new Vector3(0,300,i /2);	
				if (Physics.Raycast(pos, Vector3.down,out hit, 10000))
				{	
					if (hit.transform.gameObject.layer == (int)VLayer.npc || hit.transform.gameObject.layer == (int)VLayer.player)
					continue;				
					have = true;
					revivePos = hit.point + Vector3.up * 0.1f;					
					StartCoroutine("SetPlayerPosition");
					break;
				}
			}	
			// Neither loop hit ground: the player is revived at the death point, moved to x 0 above.
			if (!have)
			{
				revivePos = getDeadPos;
				StartCoroutine("SetPlayerPosition");
			}
		}
	}
	
	IEnumerator SetPlayerPosition()
	{
		GameObject reviveTrs = new GameObject();		
		reviveTrs.transform.position = revivePos;		
		reviveTrs.AddComponent<CharacterController>();		
		RuntimeGlobalValue.FollowCamera.lookAtTarget = reviveTrs.transform;		
		(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
		
		EffectAssetManager.CreateEffect("effect_fuhuo", revivePos, (go) => {EffectAssetManager.DestroyEffect(go, 1);});
		yield return new WaitForSeconds(1f);		
		
		pb.transform.position = revivePos;	
		pb.gameObject.AddComponent<FullScreenCoinControl>();	
		
		Destroy(reviveTrs);
		(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
		pb.transform.gameObject.GetComponent<CharacterController>().enabled = true;
		yield return null;
		reviveOK = true;		
	}
}
