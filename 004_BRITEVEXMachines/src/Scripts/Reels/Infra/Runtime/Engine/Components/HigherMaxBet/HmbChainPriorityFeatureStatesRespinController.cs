/*
 * Respin handling for games that report respins through the response's feature states rather than
 * RespinCount. IsRespin reads the CURRENT value of the first RESPIN feature state. IsRespinsEnd
 * asks IsLastRespinCommand, replacing the always-false result of its base class.
 */
using System;
using System.Linq;
using global::ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbChainPriorityFeatureStatesRespinController : HmbChainPriorityRespinController
    {
        public HmbChainPriorityFeatureStatesRespinController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, 
            Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory,
            loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override bool IsRespinsEnd(Networking.Model.SpinResponseEx cr, Networking.Model.SpinResponseEx pr)
        {
            // The last-respin decision is made from the current response alone, and pr is ignored.
            return new IsLastRespinCommand(cr).GetCommandResult<bool>();
        }

        protected override bool IsRespin(Networking.Model.SpinResponseEx cr, Networking.Model.SpinResponseEx pr)
        {
            var result = false;
            // Scatter and bonus responses are never treated as respins here, so they reach the
            // scatter or bonus branches instead.
            if (!cr.IsScatter && !cr.IsBonus)
            {
                // FirstOrDefault yields 0 when no RESPIN state exists, so such a spin is not a
                // respin. For example, CURRENT 2 makes the spin a respin and skips it.
                var steps = cr.FeatureStates.Where(fs => fs.FeatureType == "RESPIN").Select(fs => ModelExtensions.GetFeatureStateValue<int>(fs, "CURRENT", Convert.ToInt32)).FirstOrDefault();

                result = steps > 0;
            }

            return result;
        }
    }
}
