namespace GameCommon
{
    /// <summary>
    /// One pre-run item of the Items table. PayType 1 is coins, 2 diamonds.
    /// </summary>
    public class ItemsData
    {
        public string Name;
        public int PayNum;
        public int PayType;
        public string Protype;
    }
}
