using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Model;
using Evtero;
// using ReelsEngine.PCL.Model; (another version's namespace, nothing taken from it)
using BRITEVEX.Machines.Controllers.Commands;
// using BRITEVEX.Machines.Controllers.Infrastructure; (another version's namespace, nothing taken from it)
// using BRITEVEX.Machines.Controllers.Processors; (another version's namespace, nothing taken from it)
// using BRITEVEX.Machines.Model.ReelConfigs; (another version's namespace, nothing taken from it)
// using BRITEVEX.Machines.Networking.Model.Base; (another version's namespace, nothing taken from it)
// using BRITEVEX.Machines.Processors.ReelEngines; (another version's namespace, nothing taken from it)
using SYDENOR.Common.Controllers.Infra.CommandsSystem;
using SYDENOR.Common.Controllers.Infra.Commons;
using Core.Controllers.Infra.Events;
using SF.Sound.Controller.Commands;
using SF.Sound.Controller.Common;
// using BRITEVEX.Machines.NetProviders; (another version's namespace, nothing taken from it)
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
