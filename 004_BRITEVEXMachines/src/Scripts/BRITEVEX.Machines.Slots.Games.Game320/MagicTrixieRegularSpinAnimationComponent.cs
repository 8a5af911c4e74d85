/*
 * Prefixes both line-animation plans with three steps, in this order: the secret-icon reveal, the
 * mega-win check and the five-in-a-row check. The base component's win-line animation runs after
 * them. The auto-spin variant wraps the four steps in a `SequenceAction`, the regular variant in a
 * `SeriesAction`.
 */
using ReelsEngine;
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System;

    using Evtero.Actions;

    using ReelsEngine.BaseGame;

    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components.Animations;

    internal class MagicTrixieRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly MagicTrixieSecretIconComponent _secretIconComponent;
        private readonly MagicTrixieFiveInRowPopupComponent _fiveInRowPopupComponent;
        private readonly MagicTrixieMegaWinPopupComponent _megaWinPopupComponent;

        public MagicTrixieRegularSpinAnimationComponent(MagicTrixieSecretIconComponent secretIconComponent, MagicTrixieFiveInRowPopupComponent fiveInRowPopupComponent, MagicTrixieMegaWinPopupComponent megaWinPopupComponent)
        {
            this._secretIconComponent = secretIconComponent;
            this._fiveInRowPopupComponent = fiveInRowPopupComponent;
            this._megaWinPopupComponent = megaWinPopupComponent;
        }


        /// <summary>
        /// The base auto-spin animation is built before the sequence is assembled. The secret-icon
        /// animation is built from the same response, so both reflect one spin.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            var original = base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory);
            return new SequenceAction(this._secretIconComponent.Animation(response), this._megaWinPopupComponent.CheckMegaWinAction(), this._fiveInRowPopupComponent.CheckFiveInRowAction(), original);
        }

        /// <summary>
        /// Same order as the auto-spin variant. The mega-win check comes after the secret-icon
        /// animation, so any popup appears after the reveal.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            return new SeriesAction(this._secretIconComponent.Animation(response), this._megaWinPopupComponent.CheckMegaWinAction(), this._fiveInRowPopupComponent.CheckFiveInRowAction(), base.CreateLineAnimation(apb, response, soundModelFactory));
        }
    }
}
