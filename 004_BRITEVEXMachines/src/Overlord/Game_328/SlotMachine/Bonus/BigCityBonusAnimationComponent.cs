/*
 * Supplies the bonus-round win animation for this machine. The base BonusAnimationComponent calls
 * CreateBonusAnimation with each spin response, and the returned action plays the win lines
 * wrapped by the shared wilds component.
 */
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Animations;
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityBonusAnimationComponent : BonusAnimationComponent
    {
        private readonly BigCityWildsComponent _wildsComponent;

        public BigCityBonusAnimationComponent(BigCityWildsComponent wildsComponent)
        {
            _wildsComponent = wildsComponent;
        }

        /// <summary>
        /// Builds a fresh action for each response from the engine, the line model, and the regular
        /// spin config and win sound, passing "repeated" as the animation name.
        /// </summary>
        protected override Evtero.Actions.AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BigCityBonusNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated", GetRegularSoundModel().GetWinSound(), _wildsComponent);
        }
    }
}
