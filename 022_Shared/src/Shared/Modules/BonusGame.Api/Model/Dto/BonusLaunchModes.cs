namespace BonusGame.Api.Model.Dto
{
    public enum BonusLaunchModes
    {
        SlotBonus,
        SlotLockedBonus,
        MfeBonus,
        None, // a bonus game the machine's detectors find without a launch mode (value chosen: no file of the sources gives it)
        FreespinsGame, // a bonus game a machine's free spins launch (BonusGameArtEngineComponent) (value chosen: no file of the sources gives it)
        Fs = FreespinsGame, // the short name AutoSpinsBackgroundSoundWithStatesComponent gives it
        Play = 5 // a bonus game the player started and played (HappyPawsProgressiveDataBuilder's wheel) (value chosen: no file of the sources gives it)
    }

}
