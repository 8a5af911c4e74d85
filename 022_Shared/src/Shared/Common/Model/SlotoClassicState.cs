/*
 * Four states numbered 0 to 3, FromLevel3 through Unlocked.
 */
namespace BRITEVEX.Shared.Common.Model
{
    public enum SlotoClassicState
    {
        FromLevel3,

        Tomorrow,

        FromLevel,

        Unlocked
    }
}
