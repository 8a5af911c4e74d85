/*
 * Stops the start-of-spin sound when the last reel stops. The handler is attached to the reel
 * engine's stop event while the component runs and detached when it stops. It uses the free-spin
 * sound model during free spins or autospins and the regular one otherwise.
 */
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Model;
using Evtero;
using BRITEVEX.Machines.Controllers.Commands;
using SYDENOR.Common.Controllers.Infra.CommandsSystem;
using SYDENOR.Common.Controllers.Infra.Commons;
using Core.Controllers.Infra.Events;
using SF.Sound.Controller.Commands;
using SF.Sound.Controller.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Managers;
using System.Reactive.Linq;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class AlwaysStopSoundComponent : SlotComponentBase
    {
        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
        }

        private void ReelEngineOnReelStoped(int i)
        {
            // Reel indexes are zero-based, so with 5 reels only index 4 stops the sound, and
            // earlier reels leave it playing.
            if (i == GameEnvironment.ReelConfig.ReelCount - 1)
            {
                var model = GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins
                    ? GameEnvironment.FreeSpinSoundModel
                    : GameEnvironment.RegularSpinSoundModel;
                model.GetStartSpinSound().Stop();
            }
        }
    }
}
