using UnityEngine;

public static class RuntimeGlobalValue
{
    /// <summary>
    /// The values index UI_Quality's toggles.
    /// </summary>
    public enum QualityLevel
    {
        Low,
        Normal,
        High,
    }

    public static QualityLevel QALevel { get; set; }

    // 跟随相机, FollowCamera_Normal 在 Awake 里设置
    public static FollowCameraBase FollowCamera;
    public static GameObject FollowCameraObj;
}
