/*
 * Bit flags for packages; because None is 0, HasFlag(None) returns true for every value.
 */
using System;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Model
{
    [Flags]
    public enum PackageFlags
    {
        None = 0,
        Binary = 1   //Download without extraction
    }
}
