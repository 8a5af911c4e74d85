/*
 * Key for loaded resources, plus the equality rule used to match such keys.
 */
using System;
using System.Collections.Generic;
namespace Evtero.Content
{
    public class ResourceKey
    {
        public ResourceInfo ResourceInfo;

        public Type BaseType;

        public Type ImplType;

        public ResourceKey(ResourceInfo resourceInfo, Type baseType, Type implType)
        {
            this.ResourceInfo = resourceInfo;
            this.BaseType = baseType;
            this.ImplType = implType;
        }
    }

    public class ResourceComparer : IEqualityComparer<ResourceKey>
    {
        public bool Equals(
            ResourceKey x,
            ResourceKey y)
        {
            // Needs the same ResourceInfo and a match on either type, so keys that differ only in
            // ImplType still match.
            return x.ResourceInfo.Equals(y.ResourceInfo)
                && (x.BaseType == y.BaseType || x.ImplType == y.ImplType);
        }

        public int GetHashCode(ResourceKey obj)
        {
            // Hashing only ResourceInfo keeps equal keys in one bucket, whichever type matched.
            return obj.ResourceInfo.GetHashCode();
        }
    }
}
