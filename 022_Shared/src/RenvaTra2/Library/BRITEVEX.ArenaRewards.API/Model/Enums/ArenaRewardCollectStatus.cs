/*
 * Collect outcomes; AlreadyCollected is 0, so it is the default value.
 */
namespace BRITEVEX.ArenaRewards.API.Model.Enums
{
    public enum ArenaRewardCollectStatus
    {
        AlreadyCollected,
        Success,
        Fail,
        PartialCollect,
    }
}
