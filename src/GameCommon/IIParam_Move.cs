using System;
using System.Collections.Generic;

namespace GameCommon
{
    /// <summary>
    /// A path for the item: points local to the item, followed in costTime seconds.
    /// </summary>
    [Serializable]
    public class IIParam_Move
    {
        public float costTime;
        public List<InteractVector3<float>> points = new List<InteractVector3<float>>();
    }
}
