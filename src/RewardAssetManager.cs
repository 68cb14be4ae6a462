using System;

public class RewardAssetManager
{
    private static RewardAssetManager _Instance;
    public static RewardAssetManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new RewardAssetManager();
            return _Instance;
        }
    }

    const int BaseScore = 10;//每次拾取的积分

    /// <summary>
    /// Points per pickup, raised by the random item's score bonus.
    /// </summary>
    public int CurrentScore()
    {
        return (int)Math.Round(BaseScore * (1 + ItemsAssetManageer.Integralbonus));
    }
}
