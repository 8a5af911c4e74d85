namespace BRITEVEX.AnimationActions.Common.ReferenceSource
{
    // Imported by BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.GameFieldModel, which uses no type of it
    // (its ReferenceSource is BRITEVEX.Machines.Slots.Games.Common.ReferenceObject's).
}
