/*
 * Tutorial states 0 to 3, NotShown to Shown, with three aliases and Skip fixed at 4.
 */
namespace BRITEVEX.Shared.Boosters.Models
{
    public enum BoosterTutorialStates
    {
        NotShown,
        FirstStepShown,
        SecondStepShown,
        Shown,

        Empty = NotShown,
        ShowFirstStep = FirstStepShown,
        Completed = Shown,

        // value chosen
        Skip = 4,
    }
}
