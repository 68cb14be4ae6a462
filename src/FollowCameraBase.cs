using System;
using UnityEngine;

/// <summary>
/// Camera that keeps behind and above lookAtTarget. The normal view sits closer than the boss view;
/// turbo mode pulls it further back.
/// </summary>
public class FollowCameraBase : MonoBehaviour
{
    public Transform lookAtTarget;
    public bool targetTurboMode = false;

    protected float height = 2.5f;
    protected float distance = 5f;
    // 相机绕目标的朝向 (度), 0 为在目标的 -z 方向
    protected float yaw = 0;

    public static void SetCamera_Normal(Transform target)
    {
        RuntimeGlobalValue.FollowCamera.height = 2.5f;
        RuntimeGlobalValue.FollowCamera.distance = 5f;
        RuntimeGlobalValue.FollowCamera.lookAtTarget = target;
    }

    public static void SetCamera_Boss(Transform target)
    {
        RuntimeGlobalValue.FollowCamera.height = 4f;
        RuntimeGlobalValue.FollowCamera.distance = 7f;
        RuntimeGlobalValue.FollowCamera.lookAtTarget = target;
    }

    protected void Update()
    {
        if (lookAtTarget == null) return;
        float d = targetTurboMode ? distance * 1.5f : distance;
        double r = yaw * Math.PI / 180;
        Vector3 pos = lookAtTarget.position + new Vector3((float)(-Math.Sin(r) * d), height, (float)(-Math.Cos(r) * d));
        transform.position = new Vector3(pos.x, FollowY(transform.position.y, pos.y), pos.z);
    }

    protected virtual float FollowY(float current, float target)
    {
        return target;
    }
}
