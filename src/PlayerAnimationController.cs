using UnityEngine;

/// <summary>
/// Each XAnimation() plays the clip named XAnimation on the object's Animation.
/// </summary>
public class PlayerAnimationController : MonoBehaviour
{
    void Play(string clip)
    {
        Animation ani = GetComponent<Animation>();
        if (ani)
            ani.Play(clip);
    }

    public void RunAnimation() { Play("RunAnimation"); }
    public void StandAnimation() { Play("StandAnimation"); }
    public void JumpAnimation() { Play("JumpAnimation"); }
    public void JumpFlyAnimation() { Play("JumpFlyAnimation"); }
    public void FallAnimation() { Play("FallAnimation"); }
    public void FlyAnimation() { Play("FlyAnimation"); }
    public void ChainingAnimation02() { Play("ChainingAnimation02"); }
    public void ChainingAnimation() { Play("ChainingAnimation"); }
    public void ClimbingAnimation01() { Play("ClimbingAnimation01"); }
    public void ClimbingAnimation02() { Play("ClimbingAnimation02"); }
    public void StaticAnimation() { Play("StaticAnimation"); }
    public void DeadAnimation() { Play("DeadAnimation"); }
    public void StopAnimation() { Play("StopAnimation"); }

    /// <summary>
    /// Jump variant 6 (entering a portal); the clip starts at once, the fade time is not used.
    /// </summary>
    public void JumpAnimation06(float fadeLength) { Play("JumpAnimation06"); }
}
