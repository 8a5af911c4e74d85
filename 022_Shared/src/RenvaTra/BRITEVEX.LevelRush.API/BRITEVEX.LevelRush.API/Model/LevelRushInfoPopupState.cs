/*
 * Info popup modes: Normal, the default 0, or Tutorial.
 */
namespace BRITEVEX.LevelRush.API.Model
{
    public enum LevelRushInfoPopupState
    {
        Normal,

        Tutorial
    }
}
