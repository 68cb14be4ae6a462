namespace GameCommon
{
    /// <summary>
    /// One role of the Role table: its model under Resources/Role/ and its level cap.
    /// </summary>
    public class RoleData
    {
        public int id;
        public string resName;
        public int levelUpper;
    }
}
