/*
 * Runs the boss stage as a game-flow state. Enter resets, shows a splash, hooks OnSceneReady and
 * loads event segments; when loading finishes, OnBegin places the player, spawns the boss, seats
 * pets and starts counting distance moved. Each Run compares distance moved with length loaded to
 * stream the next segment, and Exit removes the boss and clears the event scenes.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

/// <summary>
/// Timed boss stage. It streams event scene segments far above the world, ends on boss death or
/// after exitTime seconds, and then switches back to EndlessMode.
/// </summary>
public class G_BossMode : G_BaseMode
{
    /// <summary>
    /// posOk marks that the first loaded segment has been moved up to startPos; checking arms the
    /// streaming test once more than 60 units are loaded.
    /// </summary>
    bool posOk = false;
    bool checking = false;
    public float exitTime = 15;

    public G_BossMode(long id)
        : base(id)
    {

    }

    public override void Reset()
    {
        base.Reset();
        // The player starts 3000 units up, the same height the first loaded segment is moved to.
        startPos = Vector3.up * 3000;
        posOk = false;
        checking = false;
        totalDistance = 0;
        exitTime = 15;
    }

    public override void Enter(GameFlow owner)
    {
        #region ENTER

        base.Enter(owner);
        UIManager.Instance.ShowUI("UI_SplashScreen", true);

        Reset();

        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();

        SceneAssetManager.Instance.OnSceneReady = delegate(SceneRoot root)
        {
            // Example: two 40-unit segments give totals of 40 and then 80, and the second one arms
            // checking because 80 > 60.
            totalDistance += root.Length;

            if (totalDistance > 60)
            {
                checking = true;
            }

            if (!posOk)
            {
                posOk = true;
                root.transform.position = Vector3.up * 3000;
            }
        };

        SceneAssetManager.Instance.LoadSceneGroup(SceneData.SceneType.EVENT_SCENE, () => 
        {
            OnBegin(owner);
            UIManager.Instance.CloseUI("UI_SplashScreen");
        });

        #endregion
    }
    void OnBegin(GameFlow owner)
    {
        pb.gameObject.transform.localScale = Vector3.one;

        pb.transform.position = startPos;

        pb.FightingBoss = owner.CreateBoss(0, null).GetComponent<BossBehaviour>();

        if (pb.FollowPets != null)
        {
            for (int i = 0; i < pb.FollowPets.Length; i++)
            {
                PetBehaviour pet = pb.FollowPets[i];
                if (pet != null)
                {
                    Vector3 pos;
                    switch (i)
                    {
                        case 0:
                            pos = new Vector3(0, 1f, -0.5f);
                            break;
                        case 1:
                            pos = new Vector3(0, 1.4f, -0.5f);
                            break;
                        case 2:
                            pos = new Vector3(0, 1f, -0.8f);
                            break;
                        case 3:
                            pos = new Vector3(0, 1.4f, -0.8f);
                            break;
                        default:
                            pos = new Vector3(0, 1f, -0.5f);
                            break;
                    }
                    pet.SetFollow(pb, pos, 0);
                }
            }
        }

        FollowCameraBase.SetCamera_Boss(pb.transform);


        pb.PawnContorl.OnMoveDelta = delegate(Vector3 d)
        {
            overrunDistance += d.magnitude;
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
        };

        AudioController.Instance.Play(SoundID.FantasticMusicBoss, true);
    }

    public override void Run(GameFlow owner)
    {
        base.Run(owner);
        exitTime -= Time.deltaTime;

        if (checking)
        {
            // Within 60 units of the loaded end, for example 25 moved of 80 loaded (55 apart),
            // streaming disarms, drops the oldest cached event segment if more than two are
            // cached, and loads the next one; that segment's OnSceneReady can arm it again.
            if (Mathf.Abs(overrunDistance - totalDistance) < 60)
            {
                checking = false;

                if(SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.EVENT_SCENE) > 2)
                    SceneAssetManager.Instance.RemoveCache(SceneData.SceneType.EVENT_SCENE, 0);
                SceneAssetManager.Instance.LoadSceneAuto();
            }
        }


        // Without a boss the timer keeps counting down, but the stage cannot end here.
        if (!pb.FightingBoss)
            return;

        if (pb.FightingBoss.State == BossBehaviour.eBossState.Death || exitTime < 0)
        {
            owner.SetState((long)GameState.EndlessMode);
        }
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);

        if (pb.FightingBoss)
        {
            pb.FightingBoss.RemoveBoss(pb);
        }
        // OnSceneReady is unhooked so later loads no longer add to this mode's counters.
        SceneAssetManager.Instance.OnSceneReady = null;
        SceneAssetManager.Instance.Clear(SceneData.SceneType.EVENT_SCENE);
    }

    public override IEnumerator OnExitTransition(GameFlow owner)
    {
        #region exit
        UIManager.Instance.ShowUI("UI_SplashScreen", false);
		yield return null;
		UIManager.Instance.CloseUI("UI_SplashScreen");
		#endregion
    }
}
