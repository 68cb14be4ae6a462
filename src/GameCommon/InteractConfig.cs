using System.Collections.Generic;

namespace GameCommon
{
    /// <summary>
    /// A row of the InteractConfig table: the models of one item type, chosen by modelId.
    /// </summary>
    public class InteractConfig
    {
        public InteractItemType type;
        public List<string> resList;
    }
}
