/*
 * Menu layouts by element count; each value equals its count, from 2 to 8, so casting to int gives
 * the count.
 */
namespace BRITEVEX.Arena.Panels.MainMenu
{
    public enum MainMenuType
    {
        TwoElements = 2,

        ThreeElements = 3,

        FourElements = 4,

        FiveElements = 5,

        SixElements = 6,

        SevenElements = 7,

        EightElements = 8
    }
}
