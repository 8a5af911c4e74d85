/*
 * Digit counts; each value equals its number of digits, from 0 to 3.
 */
namespace BRITEVEX.Arena.Panels.MainMenu
{
    public enum DigitsAmount
    {
        ZeroDigit = 0,

        OneDigit = 1,

        TwoDigits = 2,

        ThreeDigits = 3
    }
}
