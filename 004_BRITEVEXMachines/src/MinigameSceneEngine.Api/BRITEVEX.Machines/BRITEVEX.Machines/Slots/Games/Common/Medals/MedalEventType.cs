/*
 * Medal events: a custom medals update, or a bonus just finishing.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Medals
{
    public enum MedalEventType
    {
        MedalsCustomUpdate,
        BonusJustFinished
    }
}
