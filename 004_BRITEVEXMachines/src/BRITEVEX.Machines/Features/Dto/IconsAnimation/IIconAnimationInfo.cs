namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation
{
    /// <summary>
    /// What an icons animation feature's data builder says of one icon's animation (IconsAnimationFeatureDataBuilderBase's
    /// GetIconAnimationInfo); each machine's builder gives its own kind, which its action source reads back.
    /// </summary>
    public interface IIconAnimationInfo
    {
    }
}
