namespace BRITEVEX.AnimationBuilder.Implementation.ResourceProviders
{
    /// <summary>
    /// Where a resource an animation names stands among the resource providers (the value of a feature's
    /// resource id mapping, ProgressiveBarFeatureConfigDto.ResourceIdMapping). No file of the first commit reads
    /// one apart, so it declares no member.
    /// </summary>
    public sealed class ObjectPath
    {
    }
}
