namespace GameCommon
{
    /// <summary>
    /// Sounds by clip name; AudioController plays a clip of the member's name.
    /// </summary>
    public enum SoundID
    {
        bg, FantasticMusicBoss, MoveToBeach, MoveToForest,
        CopperPoint01, SilverPoint01, Eat, EatItems, Spring, Chain, Dudai,
        SE016, SE020, SE021, MoneyFall, SKILL_TRY, ROBOT_Launch01,
        OtherEntrance, Role_Grace_Select, Role_Change,
    }
}
