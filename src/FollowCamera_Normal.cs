using System;
using UnityEngine;

/// <summary>
/// The game's follow camera. ForceSmoothY eases its height instead of snapping (climbing, revive).
/// </summary>
public class FollowCamera_Normal : FollowCameraBase
{
    public bool ForceSmoothY = false;

    void Awake()
    {
        RuntimeGlobalValue.FollowCamera = this;
        RuntimeGlobalValue.FollowCameraObj = gameObject;
    }

    /// <summary>
    /// Turns the camera to look along the given heading (degrees about y), as after a wall climb.
    /// </summary>
    public void SwicthToOtherSide(float yaw)
    {
        this.yaw = yaw;
    }

    protected override float FollowY(float current, float target)
    {
        if (!ForceSmoothY) return target;
        return current + (target - current) * Math.Min(1f, Time.deltaTime * 5f);
    }
}
