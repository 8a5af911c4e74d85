/*
 * Builds an emotions action for a separate-emotions game from the latest reel-stop result.
 * OnReelStop keeps the current spin response. BuildEmotionsAction wraps a call to the inherited
 * Play, using that response's win amount, in an interval action.
 */
using Core.Controllers.Infra;
using Evtero;
using Evtero.Content;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Response.slot.base_game;
using BRITEVEX.Machines.Networking.Model.Response.slot.base_game.spin.win_line_multiplier;
using BRITEVEX.Machines.Networking.Model.Response.slot.common;
using BRITEVEX.Machines.Slots.Components.SeparateEmotions.Implementation.Main;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Wild;
using BRITEVEX.Machines.UI.Strips;
using Evtero.Actions;
using Evtero.Actions.Interval;
using XLog;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class SeparateEmotionsGameActionBuilderComponent : SeparateEmotionsGameComponent
    {
        private SpinResponseEx _currentResponse;

        public SeparateEmotionsGameActionBuilderComponent(
                            Game game, 
                            BetManager betManager )
          : base(game, betManager)
        {
        }

        protected override void OnReelStop(SpinResponseEx current, SpinResponseEx previous)
        {
            _currentResponse = current;
        }
        
        public AbstractIntervalAction BuildEmotionsAction()
        {
            // The lambda reads the field when the action runs, not when it is built. It therefore
            // plays for whichever response the most recent reel stop stored.
            return new FuncIntervalAction( () => Play( _currentResponse.WinAmount ) );
        }
    }
}
