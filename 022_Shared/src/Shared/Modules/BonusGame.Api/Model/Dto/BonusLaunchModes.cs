namespace BonusGame.Api.Model.Dto
{
    public enum BonusLaunchModes
    {
        SlotBonus,
        SlotLockedBonus,
        MfeBonus,
        None, // value chosen
        FreespinsGame, // value chosen
        Fs = FreespinsGame,
        Play = 5 // value chosen
    }

}
