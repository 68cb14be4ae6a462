using System;
using System.Collections.Generic;

namespace GameCommon
{
    /// <summary>
    /// Data of one level object. Parameter blocks (IIParam_*) are kept by type, one of each.
    /// </summary>
    [Serializable]
    public class InteractItem
    {
        /// <summary>
        /// Physical is first, so an item reports touches unless its data says otherwise.
        /// </summary>
        public enum InteractModel
        {
            Physical,
            TriggerAndPhysical,
        }

        public InteractItemType type;
        public int modelId;
        public string displayName = string.Empty;
        public InteractVector3<float> position = new InteractVector3<float>(0, 0, 0);
        public InteractVector3<float> rotation = new InteractVector3<float>(0, 0, 0);
        public InteractVector3<float> scale = new InteractVector3<float>(1, 1, 1);
        public string simpleData;
        public InteractModel mode;

        private Dictionary<Type, object> _params = new Dictionary<Type, object>();

        public T GetParam<T>() where T : class
        {
            object p;
            return _params.TryGetValue(typeof(T), out p) ? (T)p : null;
        }

        public T AddParam<T>(T param = null) where T : class, new()
        {
            if (param == null) param = new T();
            _params[typeof(T)] = param;
            return param;
        }
    }

    [Serializable]
    public class InteractVector3<T>
    {
        public T x;
        public T y;
        public T z;

        public InteractVector3(T x, T y, T z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
