/*
 * Builds the interval actions of a progressive bar feature: init, progress protection, bar
 * movement and failure from a progressive bar DTO, plus lock, unlock, splash, disable and a
 * fail-personage action that need no DTO. SetActionFactoryContainer supplies the action factories
 * these builders work with.
 */
using Evtero.Actions.Interval;
using SM.AnimationBuilder.Contracts.ActionFactories;
using BRITEVEX.AnimationBuilder.Contracts.ActionFactories;
using BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive
{
    public interface IProgressiveBarFeatureActionBuilder
    {
        void SetActionFactoryContainer(IActionFactoryContainer actionFactoryContainer);

        AbstractIntervalAction BuildInitProgressBarAction(ProgressiveBarFeatureDto dto);

        AbstractIntervalAction BuildProgressProtectAction(ProgressiveBarFeatureDto dto);

        AbstractIntervalAction BuildProgressBarMoveAction(ProgressiveBarFeatureDto dto);

        AbstractIntervalAction BuildShowPersonageOfFailAction();

        AbstractIntervalAction BuildFailAction(ProgressiveBarFeatureDto dto);

        /// <summary>
        /// Immediately defaults to false for both lock and unlock, so callers opt in to the
        /// immediate form by passing true.
        /// </summary>
        AbstractIntervalAction BuildLockProgressBarAction(bool immediately = false);

        AbstractIntervalAction BuildUnlockProgressBarAction(bool immediately = false);

        AbstractIntervalAction BuildShowSplashAction();

        AbstractIntervalAction BuildDisableProgressBarAction();
    }
}
