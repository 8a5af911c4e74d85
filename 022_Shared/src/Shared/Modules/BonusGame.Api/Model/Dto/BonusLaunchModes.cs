namespace BonusGame.Api.Model.Dto
{
    public enum BonusLaunchModes
    {
        SlotBonus,
        SlotLockedBonus,
        MfeBonus,
        None // a bonus game the machine's detectors find without a launch mode (value chosen: no file of the first commit gives it)
    }

}
