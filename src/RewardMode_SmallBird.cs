/*
 * Target bird for the shooting reward mode. Its health comes from its object name: 1, 2 or 3.
 * Bubble shots and shield hits lower it, and at zero a bubble shot turns the bird into a bubbled
 * target that floats away, while a shield hit destroys it and leaves an effect behind. Touching
 * the player character ends shooting and restarts it through RewardMode_Shot 5 s later. Any
 * trigger contact also schedules the bird's removal 4.5 s later.
 */
using UnityEngine;
using System.Collections;
public class RewardMode_SmallBird : MonoBehaviour
{
    /// <summary>
    /// Any other object name leaves health at 0, so the first qualifying hit already takes it to
    /// zero or below.
    /// </summary>
    private int BirdBlood;
    public RewardMode_SmallBird()
    {
    }
    void Start()
    {
        if (this.transform.name == "SmallBird")
        {
            this.BirdBlood = 1;
        }
        else if (this.transform.name == "MiddleBird")
        {
            this.BirdBlood = 2;
        }
        else if (this.transform.name == "BigBird")
        {
            this.BirdBlood = 3;
        }
    }
    void Update()
    {
    }
    void OnTriggerEnter(Collider mycollider)
    {
        if (mycollider.name == "paopao_gongji(Clone)")
        {
            Debuger.Log("Duang,Duang");
            // The hit effect uses localPosition, so it lands at the bird's world position only
            // when the parent sits at the origin.
            EffectAssetManager.CreateEffect("paopao_baozha", this.transform.localPosition, (GameObject o) =>
            {
                EffectAssetManager.DestroyEffect(o, 1f);
            });
            this.BirdBlood--;
            if (this.BirdBlood <= 0)
            {
                // The rename and the 0.5 radius sphere collider, which replaces the box collider,
                // make the bird act as a bubbled target. The tween moves it over 4 s to x 0, y
                // 2001, and 9 units further on z.
                this.transform.name = "paopao_guai(Clone)";
                EffectAssetManager.CreateEffect("paopao_guai", this.transform, null);
                Object.Destroy(this.gameObject.GetComponent<BoxCollider>());
                SphereCollider sphere = this.gameObject.AddComponent<SphereCollider>();
                sphere.radius = 0.5f;
                TweenPosition.Begin(this.gameObject, 4f, new Vector3(0, 2001, this.transform.position.z + 9));
                // The bubble shot that finished the bird is consumed.
                Object.Destroy(mycollider.gameObject);
            }
        }
        else if (mycollider.name == "item_04_hudun(Clone)")
        {
            EffectAssetManager.CreateEffect("paopao_baozha", this.transform.localPosition, (GameObject o) =>
            {
                EffectAssetManager.DestroyEffect(o, 1f);
            });
            this.BirdBlood--;
            if (this.BirdBlood <= 0)
            {
                // Destroy takes effect at the end of the frame, so the transform can still be read
                // on the next lines.
                Object.Destroy(this.gameObject);
                // The effect stays at the bird's place, as long as a bubbled bird lasts.
                EffectAssetManager.CreateEffect("paopao_guai", this.transform.position, (GameObject o) =>
                {
                    EffectAssetManager.DestroyEffect(o, 4.5f);
                });
                this.transform.name = "paopao_guai(Clone)";
                // The shield object that made the hit is removed too.
                Object.Destroy(mycollider.gameObject);
            }
        }
        else if (mycollider.name == "role_01_grace")
        {
            RewardMode_Shot.Instance.ShotEnd();
            // The shooter runs the wait, so destroying this bird does not stop the restart.
            RewardMode_Shot.Instance.StartCoroutine(WaitTime());
        }
        // This runs for every trigger, including colliders that match no branch, so any contact
        // removes the bird after 4.5 s.
        Object.Destroy(this.gameObject, 4.5f);
    }
    /// <summary>
    /// Waits 5 s and then calls ShotStart on the shooter that started this coroutine.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(5);
        RewardMode_Shot.Instance.ShotStart();
    }
}
