/*
 * Describes a slot component through its base type, concrete type and alias types.
 */
using System;

namespace BRITEVEX.Machines.Bind
{
    public interface IComponentType
    {
        Type BaseType { get; }
        Type Type { get; }
        Type[] AliasTypes { get; }
    }
}
