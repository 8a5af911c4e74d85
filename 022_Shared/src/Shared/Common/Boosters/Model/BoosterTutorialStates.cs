namespace BRITEVEX.Shared.Boosters.Models
{
    public enum BoosterTutorialStates
    {
        NotShown,
        FirstStepShown,
        SecondStepShown,
        Shown,

        // the names BoostersTutorialService gives the same states: none shown yet, first step on, all shown
        Empty = NotShown,
        ShowFirstStep = FirstStepShown,
        Completed = Shown,

        // the player skipped the tutorial (the service takes it as completed). value chosen: no file of the sources gives it
        Skip = 4,
    }
}
