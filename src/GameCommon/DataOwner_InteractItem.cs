using System;
using System.Collections.Generic;

namespace GameCommon
{
    /// <summary>
    /// The level objects of one scene segment, resName "InteractObjects_" + the segment's ResName.
    /// </summary>
    [Serializable]
    public class DataOwner_InteractItem
    {
        /// <summary>
        /// One level object as written in the data: the item and its parameter blocks beside it.
        /// </summary>
        [Serializable]
        public class InteractItemWrapper
        {
            public InteractItem item;
            public IIParam_Move move;
            public IIParam_Collider collider;

            public InteractItem GetII()
            {
                if (move != null) item.AddParam(move);
                // 没有写碰撞参数的物件也要碰撞体, 用模型包围盒
                if (collider == null) collider = new IIParam_Collider();
                item.AddParam(collider);
                return item;
            }
        }

        public string resName;
        public List<InteractItemWrapper> items = new List<InteractItemWrapper>();
    }
}
