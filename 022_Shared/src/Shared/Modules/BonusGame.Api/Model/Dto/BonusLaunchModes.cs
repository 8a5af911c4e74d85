namespace BonusGame.Api.Model.Dto
{
    public enum BonusLaunchModes
    {
        SlotBonus,
        SlotLockedBonus,
        MfeBonus
    }

}
