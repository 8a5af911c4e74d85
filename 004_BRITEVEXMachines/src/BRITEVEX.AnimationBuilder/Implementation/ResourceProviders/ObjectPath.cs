/*
 * Sealed class that declares no members, so instances carry no data of their own.
 */
namespace BRITEVEX.AnimationBuilder.Implementation.ResourceProviders
{
    public sealed class ObjectPath
    {
    }
}
