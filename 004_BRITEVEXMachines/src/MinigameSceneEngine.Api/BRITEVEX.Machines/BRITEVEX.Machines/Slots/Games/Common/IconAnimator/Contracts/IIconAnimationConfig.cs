namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Contracts
{
    public interface IIconAnimationConfig
    {
        string StartAnimationState { get; }

        string StopAnimationState { get; }
    }
}
