/*
 * Hides the reel icons covered by a wild animation while it plays and shows them again on Stop. A
 * non-cycle animation hides only the icon at IconPosition. The cycle animation hides every line of
 * the reel, using icon ids from the current response's ViewReels. Stop restores both the single
 * cell and the whole reel, so either start path is undone.
 */
using System.Collections.Generic;

using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.Entities;
using Evtero.Execution;
using Evtero.Execution.Actions;
using Evtero.Logging;

using ReelsEngine;

using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
    class BloodyWinsWildActivator : RenderTargetWildActivator
    {
        private readonly GameEnvironment _gameEnvironment;

        public BloodyWinsWildActivator(SceneObject renderer, SceneObject[] reels, GameEnvironment gameEnvironment)
            : base(renderer, reels)
        {
            _gameEnvironment = gameEnvironment;
        }

        public override void Start(IReelActivatorParameters parameters)
        {
            base.Start(parameters);
            if (parameters.AnimationNumber != WildActivator.CycleAnimation)
            {
                HideIconsUnderWild(parameters, false);
            }
            else
            {
                var reelIndex = parameters.ReelNumber;
                // ViewReels is indexed by reel and then line, and the row must have at least
                // LineCount entries for the loop below.
                var reelIcons = _gameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels[reelIndex];
                HideAllIconsOnReel(reelIndex, _gameEnvironment.ReelConfig.LineCount, reelIcons, false);
            }
        }

        public override void Stop(IReelActivatorParameters parameters)
        {
            base.Stop(parameters);
            // Both restores run whatever animation started, because Stop does not know which path
            // Start took.
            HideIconsUnderWild(parameters, true);

            var reelIndex = parameters.ReelNumber;
            var reelIcons = _gameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels[reelIndex];
            HideAllIconsOnReel(reelIndex, _gameEnvironment.ReelConfig.LineCount, reelIcons, true);
        }

        private void HideIconsUnderWild(IReelActivatorParameters parameters, bool visible)
        {
            // A negative position marks no cell, so nothing is hidden or shown.
            if (parameters.IconPosition < 0)
                return;

            var underWildView = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
            // A cell with no stopped entity is skipped rather than passed to SetVisible.
            if (underWildView != null)
            {
                _gameEnvironment.ReelEngine.SetVisible(underWildView, visible);
            }
        }

        private void HideAllIconsOnReel(int reelNumber, int lineCount, IReadOnlyList<int> reelIcons, bool visible)
        {
            for (var line = 0; line < lineCount; line++)
            {
                // Builds one set of parameters per line, using the line as IconPosition and that
                // line's icon id. With LineCount 3 on reel 2, cells (2,0), (2,1) and (2,2) are
                // set.
                HideIconsUnderWild(new ReelActivatorParameters(reelNumber, line, reelIcons[line], 0), visible);
            }
        }
    }
}
