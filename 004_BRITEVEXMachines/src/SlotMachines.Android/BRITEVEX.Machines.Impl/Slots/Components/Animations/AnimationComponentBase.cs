/*
 * Picks the spin configuration and reel sound model for a regular spin, using the free-spin
 * variants while autospins are on and the regular ones otherwise. Both read GameEnvironment, which
 * must be set.
 */
namespace BRITEVEX.Machines.Slots.Components.Animations
{
    using ReelsEngine;
    using ReelsEngine.BaseGame.Config;
    using BRITEVEX.Shared.Logging;

    public abstract class AnimationComponentBase : SlotComponentBase
    {
        protected ISpinConfig GetRegularSpinConfig()
        {
            return GameEnvironment.SlotState.IsAutospins
                ? GameEnvironment.GameConfig.FreeSpinConfig
                : GameEnvironment.GameConfig.RegularSpinConfig;
        }

        protected IReelSoundModel GetRegularSoundModel()
        {
            return GameEnvironment.SlotState.IsAutospins
                ? GameEnvironment.FreeSpinSoundModel
                : GameEnvironment.RegularSpinSoundModel;
        }
    }
}
