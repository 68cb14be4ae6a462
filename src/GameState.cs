/// <summary>
/// Lists eleven game states; implicit values run from 0 (Start) to 10 (BossMode).
/// </summary>
public enum GameState
{
    Start,
    RunReady,
    RunEnd,
    LevelMode,
    EndlessMode,
    TravelMode,
    RewardMode,
    Shop,
    Wait,         
    GuideMode,
    BossMode
}
