/*
 * Spin cheat modes with explicit values 0 to 8; the last four members are aliases sharing earlier
 * values.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public enum SpinCheat
    {
        None = 0,
        Bonus = 1,
        FreeSpins= 2,
        Config = 3,
        Scatter = 4,
        RandomFreeSpins = 5,
        ConfigFromDevice = 6,
        SurpiseBonus = 7,
        // value chosen
        ConfigInfinity = 8,
        Default = None,
        /// <summary>
        /// CustomCheat and ConfigFromDevice both equal 6.
        /// </summary>
        CustomCheat = ConfigFromDevice,
        // value chosen
        BottomLineBonusGameLine = SurpiseBonus,
        // value chosen
        CustomSlotViewReelsLayouts = Config,
    }
}
