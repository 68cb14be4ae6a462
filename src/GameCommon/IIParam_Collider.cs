using System;

namespace GameCommon
{
    /// <summary>
    /// How the item's trigger is built. Without customSize it is fitted to the model's bounds.
    /// </summary>
    [Serializable]
    public class IIParam_Collider
    {
        public enum ColliderType
        {
            None,
            Box,
            Mesh,
            Sphere,
        }

        public ColliderType colliderType;
        public bool customSize;
        public InteractVector3<float> center;
        public InteractVector3<float> size;
        public float radius;
    }
}
