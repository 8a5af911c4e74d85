/*
 * Keys for two feature managers: bonus (0) and minigame (1).
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine
{
    public enum FeatureKey
    {
       BonusManagerId,
       MinigameManagerId
    }
}
