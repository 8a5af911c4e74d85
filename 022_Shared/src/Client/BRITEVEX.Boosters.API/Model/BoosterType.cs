/*
 * Content-marked booster kinds with fixed, non-contiguous numbers; zero has no name here.
 */
using Evtero.Core.Services.Content;

namespace BRITEVEX.Boosters.API.Model
{
    [ContentEnum]
    public enum BoosterType
    {
        MegaBonanza = 26,
        LevelBoom = 27,
        StarDice = 35,
    }
}
