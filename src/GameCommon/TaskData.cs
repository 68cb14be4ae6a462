namespace GameCommon
{
    /// <summary>
    /// One row of the Achieve table: reach target of condition, then claim rewardNum coins
    /// (rewardType 1) or diamonds (rewardType 2).
    /// </summary>
    public class TaskData
    {
        public enum eTaskConditionType
        {
            Meters, GetCoin, GetPoints, GetPetDebris, KillMonster, InFireCircle, TouchHuangBlock,
            GetFireCollider, EnterTransport, EnterDudai, GetMagnet, GetTianSiLang, GetShieldSilver, GetElixir,
            UseSprint, UsePet, ChangeHero, QuestRush6Times, SpecialGotoGacha, RandomItem, Resurgence,
        }

        public int id;
        public string name;
        public string details;
        public eTaskConditionType condition;
        public int target;
        public int rewardId;
        public int rewardType;
        public int rewardNum;
        public string type;
        public string cup;
    }
}
