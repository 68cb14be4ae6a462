namespace GameCommon
{
    /// <summary>
    /// One mount of the Mount table. A price of 0 means it is owned from the start.
    /// </summary>
    public class MountData
    {
        public enum eMountSkillType
        {
            None,
            FlySuckCoin,//飞行时吸取金币
        }

        public int id;
        public int star;
        public eMountSkillType[] skills;
        public string details;
        public string condition;
        public int payType;
        public int price;
    }
}
