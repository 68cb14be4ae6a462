/*
 * Runs the endless running mode by streaming track scenes from a queue of ids, counting the
 * distance run, and handing tutorial stages over to the guide state. Enter either loads three
 * opening scenes, picked by tutorial progress, and calls OnBegin once they have loaded, or, when
 * track distance already exists, restores the saved distance and calls OnBegin at once. OnBegin
 * places the player and pets and installs the move callback that adds to overrunDistance. Each Run
 * tick compares that distance with the loaded track length and requests the next scene when the
 * player gets close. Exit stores position and distance for the next Enter, and Resume rebinds a
 * player without reloading scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class G_EndlessMode : G_BaseMode
{
	/// <summary>
	/// Set when a scene reports ready, or at Enter if endless scenes are already cached. Run clears
	/// it when it requests a scene, so each ready notification leads to at most one new request.
	/// </summary>
	private bool checking;
	/// <summary>
	/// Distance saved by Exit and restored by Enter when totalDistance is non-zero.
	/// </summary>
	private float lastOverrun;
	private UnityEngine.GameObject npc;

	/// <summary>
	/// First loop value in CreateLoadQueue: 0 builds two id groups (1–10 and 11–20), 1 builds only
	/// the 11–20 group, and 2 or more builds none.
	/// </summary>
	public static int StartIndex = 0;
	public G_EndlessMode(long id) : base(id)
	{
	}

	/// <summary>
	/// The setter also sets overrunDistance to the start z, so distance is counted from the spawn
	/// point's z position.
	/// </summary>
	public UnityEngine.Vector3 StartPosition {
		get {
			return startPos;
		}
		set {
			startPos = value;
			overrunDistance = startPos.z;
		}
	}

	public override void Reset()
	{
		base.Reset();
		startPos = new UnityEngine.Vector3(0, 0, 15);
		overrunDistance = 0;
		UI_ActionPro.ClearUserCount();
	}

	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);
		UIManager.Instance.ShowUI("UI_Loading", null);
		UIManager.UIEventNotify(UIEventType.ShowPauseBtn, 1);
		// With endless scenes already cached, Run may request more scenes without waiting for
		// OnSceneReady.
		if(SceneAssetManager.Instance.GetCacheCount(GameCommon.SceneData.SceneType.Endless) > 0)
		{
			checking = true;
		}
        // Each ready scene adds its length to totalDistance, which marks the end of the loaded
        // track for Run's check.
        SceneAssetManager.Instance.OnSceneReady = root =>
		{
			totalDistance += root.Length;
			checking = true;
		};
		// Zero total distance means no track has been loaded this run, so the opening scenes are
		// chosen and loaded here.
		if(this.totalDistance == 0)
		{
		    CreateLoadQueue();
			// A touch-guide value of -1 forces progress 0, which takes the first branch below.
			if(SaveDataManager.Guide_TouchFinish == -1)
			{
				SaveDataManager.GuideProgress = 0;
			}
			// Stage 0 and stages 101/102 load three queued ids, and stages 1 to 5 load scene 0
			// followed by two queued ids. Any other progress value matches no branch, so no load
			// starts and OnBegin is not reached from here.
			if(SaveDataManager.GuideProgress == 0)
			{
				startPos = new UnityEngine.Vector3(0, 0.1f, 15);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					GetNextId(),
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 1)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					0,
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 2)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					0,
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 3)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					0,
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 4)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					0,
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 5)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					0,
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
			else if(SaveDataManager.GuideProgress == 101 || SaveDataManager.GuideProgress == 102)
			{
				startPos = new UnityEngine.Vector3(0, 0f, 15f);
				SceneAssetManager.Instance.LoadScenes(new int[]{
					GetNextId(),
					GetNextId(),
					GetNextId()}, ()=>{OnBegin(owner);
				});
			}
		}
		else
		{
            // Re-entry path: the scenes from before Exit are still loaded, so the saved distance
            // is restored and play begins without loading.
            SceneAssetManager.Instance.currentType = GameCommon.SceneData.SceneType.Endless;
			overrunDistance = lastOverrun;
			OnBegin(owner);
		}
	}
	
	private void OnBegin(GameFlow owner)
	{
		Debuger.Log("G_EndlessMode:OnBegin");
		pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.PawnContorl.Reset();
		// The player is placed 0.1 above the start here and moved back to startPos later in the
		// non-guide branch.
		pb.transform.position = startPos + UnityEngine.Vector3.up * 0.1f;
		pb.transform.rotation = UnityEngine.Quaternion.identity;
		if(pb.FollowPets != null)
		{
			for(int i = 0; i < pb.FollowPets.Length; i++)
			{
				PetBehaviour ps = pb.FollowPets[i];
				if(ps != null)
				{
				    var SelfForward_Pos = Vector3.zero;
					// Slots 0 and 1 trail at z -0.5 and slots 2 and 3 at z -0.8, at heights 0.3 or
					// 0.7. Any further slot reuses the slot 0 offset.
					switch(i)
					{
						case 0:
							SelfForward_Pos = new Vector3(0, 0.3f, -0.5f);
							break;
						case 1:
							SelfForward_Pos = new Vector3(0, 0.7f, -0.5f);
							break;
						case 2:
							SelfForward_Pos = new Vector3(0, 0.3f, -0.8f);
							break;
						case 3:
							SelfForward_Pos = new Vector3(0, 0.7f, -0.8f);
							break;
						default:
							SelfForward_Pos = new Vector3(0, 0.3f, -0.5f);
							break;
					}
					ps.SetFollow(pb, SelfForward_Pos, 45f);
				}
			}
		}
		FollowCameraBase.SetCamera_Normal(pb.transform);


		// Adds each step's forward movement to the run distance. Meters are stored truncated, so
		// 12.9 counts as 12.
		pb.PawnContorl.OnMoveDelta = (v) => {
            overrunDistance += v.z;
			GameFlow.Instance.OneTurnData.meters = (int)overrunDistance;
			
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.Meters, (int)overrunDistance);
		};

		AudioController.Instance.Play(GameCommon.SoundID.bg, true);
		pb.SetState((long)PlayerState.eRun);
		UIManager.Instance.ShowUI("UI_Main", null);
		UIManager.Instance.CloseUI("UI_Loading", false);
		GameStartControl();
		if(npc != null)
		{
			UnityEngine.Object.Destroy(npc);
		}
		// Any tutorial stage other than 0, 101 or 102 hands control straight to the GuideMode state.
		if(SaveDataManager.GuideProgress != 0 && SaveDataManager.GuideProgress != 101 && SaveDataManager.GuideProgress != 102)
		{
			UIManager.Instance.CloseUI("UI_Main", false);
			owner.SetState((long)GameState.GuideMode);
		}
		else
		{
			pb.transform.position = startPos;	
		}
	}

	public override void Run(GameFlow owner)
	{
		// Run can tick before OnBegin has assigned pb, for example while scenes are still loading.
		if(pb == null || pb.PawnContorl == null)
		{
			return;
		}
		base.Run(owner);
		if(checking)
		{
			// Example: with totalDistance 120 and overrunDistance 65 the gap is 55, which is under
			// 60, so the next scene is requested. Abs makes a player already past the end trigger
			// a request as well.
			if(UnityEngine.Mathf.Abs(overrunDistance - totalDistance) < 60)
			{
				checking = false;
				// With three or more endless scenes cached, the entry at index 0 is removed before
				// the next one loads.
				if(SceneAssetManager.Instance.GetCacheCount(GameCommon.SceneData.SceneType.Endless) >= 3)
				{
					SceneAssetManager.Instance.RemoveCache(GameCommon.SceneData.SceneType.Endless, 0);
				}
				SceneAssetManager.Instance.LoadSceneNext(GetNextId());
			}
		}
	}

	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
		// Exit reads pb.transform, so it relies on OnBegin or Resume having set pb.
		startPos = pb.transform.position;
		lastOverrun = overrunDistance;
		SceneAssetManager.Instance.OnSceneReady = null;
	}

	/// <summary>
	/// Revival path: it keeps the loaded scenes and the player's position, then re-enables movement
	/// and reinstalls the distance callback that Exit's state change left behind.
	/// </summary>
	public void Resume(PlayerBehaviour _pb)
	{
		pb = _pb;
        if (pb.FollowPets != null)
        {
            for (int i = 0; i < pb.FollowPets.Length; i++)
            {
                PetBehaviour ps = pb.FollowPets[i];
                if (ps != null)
                {
                    var SelfForward_Pos = Vector3.zero;
                    switch (i)
                    {
                        case 0:
                            SelfForward_Pos = new Vector3(0, 0.3f, -0.5f);
                            break;
                        case 1:
                            SelfForward_Pos = new Vector3(0, 0.7f, -0.5f);
                            break;
                        case 2:
                            SelfForward_Pos = new Vector3(0, 0.3f, -0.8f);
                            break;
                        case 3:
                            SelfForward_Pos = new Vector3(0, 0.7f, -0.8f);
                            break;
                        default:
                            SelfForward_Pos = new Vector3(0, 0.3f, -0.5f);
                            break;
                    }
                    ps.SetFollow(pb, SelfForward_Pos, 45f);
                }
            }
        }
        pb.PawnContorl.enablePawnMove = true;
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        FollowCameraBase.SetCamera_Normal(pb.transform);
		pb.PawnContorl.OnMoveDelta = (v) => {
            overrunDistance += v.z;
			GameFlow.Instance.OneTurnData.meters = (int)overrunDistance;
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.Meters, (int)overrunDistance);
		};

		AudioController.Instance.Play(GameCommon.SoundID.bg, true);
		pb.SetState((long)PlayerState.eRun);
	}

	/////////////////////////////////开局/复活////////////////////////////////
	private void GameStartControl()
	{
		// The sprint item is offered, but the count drops only when the callback gets "sprint", so
		// a declined offer uses nothing.
		if (SaveDataManager.StartAddSpeedProCount > 0)
		{
			UI_ActionPro.ShowPro("actionSprint", (b) =>
			{
				if (b == "sprint")
				{
					GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.UseSprint, 1);
					SaveDataManager.StartAddSpeedProCount--;
					JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "开局加速使用次数");
					GameFlow.Instance.LocalPlayerObj.AddComponent<StartSprintControl>();
				}
			});
		}
		
		// A magnet is used automatically at the start whenever one is owned.
		if (SaveDataManager.MagentProoCount > 0)
		{
			SaveDataManager.MagentProoCount--;
			GameFlow.Instance.LocalPlayerObj.AddComponent<MagnetControl>().globalGame = true;
			JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "吸铁石使用次数");
		}
	}
	/// <summary>
	/// Once the queue is empty, every request gets scene id 50.
	/// </summary>
	private int GetNextId()
	{
		if(loadQueue.Count > 0)
		{
			return loadQueue.Dequeue();
		}
		else
		{
			return 50;
		}
	}

	private Queue<int> loadQueue = new Queue<int>();
	
	private void CreateLoadQueue()
	{
		List<int> base_queue = new List<int>();
		List<int> result_queue = new List<int>();
		// The loop variable is multiplied by 10 inside the body. Tracing from 0: i becomes 0 and
		// ids 1–10 are added, then i++ gives 1, which becomes 10 and adds ids 11–20, then i++
		// gives 11 and the loop ends.
		for(int i = StartIndex; i < 2; i++)
		{
			i *= 10;
			 base_queue.Add(1 + i);
			 // Each pair draws choice again, so the group runs 1, 2 or 8, 3, 4 or 9, 5, 6 or 10,
			 // 7, which is seven ids with the three picks made independently.
			 if(choice)
			 {
			 	 base_queue.Add(2 + i);
			 }
			 else
			 {
			 	 base_queue.Add(8 + i);
			 }
			 base_queue.Add(3 + i);
			 if(choice)
			 {
			 	 base_queue.Add(4 + i);
			 }
			 else
			 {
			 	 base_queue.Add(9 + i);
			 }
			 base_queue.Add(5 + i);
			 if(choice)
			 {
			 	 base_queue.Add(6 + i);
			 }
			 else
			 {
			 	 base_queue.Add(10 + i);
			 }
			 base_queue.Add(7 + i);
			 
		}
		
		for(int i = 0; i < base_queue.Count; i++)
		{
			// Each base id expands into its scene group, and the groups are appended in base order
			// to form the load sequence.
			result_queue.AddRange(SceneAssetManager.Instance.GetSceneGroup(GameCommon.SceneData.SceneType.Endless, base_queue[i], false));
		}
		
		loadQueue = new Queue<int>(result_queue);
	}
	
	/// <summary>
	/// Each read draws a new random value, giving about even odds of true or false.
	/// </summary>
	public bool choice
    {
        get
        {
            return UnityEngine.Random.value > 0.5f;
        }
    }
	
}
