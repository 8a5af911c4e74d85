namespace BRITEVEX.Shared.Boosters.Models
{
    public enum BoosterTutorialStates
    {
        NotShown,
        FirstStepShown,
        SecondStepShown,
        Shown,
    }
}
