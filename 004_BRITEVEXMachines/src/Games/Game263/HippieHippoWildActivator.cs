/*
 * Adds visibility handling for stopped reel icons to the base render-target wild animation.
 * Starting a non-cycle animation hides the icon at the wild's position. Starting the cycle
 * animation instead hides every other icon on the wild's reel, using that reel's icons from the
 * current make-request response. Stop shows both sets again, and forwards to the base Stop only
 * when the animation number equals StopWildId.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Reel;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
    class HippieHippoWildActivator : RenderTargetWildActivator
    {
        private const int StopWildId = -1;
        private readonly GameEnvironment _gameEnvironment;

        public HippieHippoWildActivator(SceneObject renderer, SceneObject[] reels, GameEnvironment gameEnvironment)
            : base(renderer, reels)
        {
            _gameEnvironment = gameEnvironment;
        }

        public override void Start(IReelActivatorParameters parameters)
        {
            base.Start(parameters);
            // Example: with 3 rows and the wild at row 1, the cycle animation hides rows 0 and 2
            // and leaves the wild's own icon visible.
            if (parameters.AnimationNumber != WildActivator.CycleAnimation)
            {
                HideIconsUnderWild(parameters, visible: false);
                return;
            }
            
            var reelNumber = parameters.ReelNumber;
            var lineCount = _gameEnvironment.ReelConfig.LineCount;
            var wildPosition = parameters.IconPosition;
            var reelIcons = _gameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels[reelNumber];
            HideOtherIconsOnReel(reelNumber, lineCount, wildPosition, reelIcons, visible: false);
        }
        
        public override void Stop(IReelActivatorParameters parameters)
        {
            if (parameters.AnimationNumber == StopWildId)
            {
                base.Stop(parameters);
            }
            // Both sets are shown again whichever Start branch hid them, and whether or not the
            // base Stop ran.
            HideIconsUnderWild(parameters, visible: true);

            var reelNumber = parameters.ReelNumber;
            var lineCount = _gameEnvironment.ReelConfig.LineCount;
            var wildPosition = parameters.IconPosition;
            var reelIcons = _gameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels[reelNumber];
            HideOtherIconsOnReel(reelNumber, lineCount, wildPosition, reelIcons, visible: true);
        }

        private void HideIconsUnderWild(IReelActivatorParameters parameters, bool visible)
        {
            // Negative positions are skipped before the engine lookup, and a null entity is
            // skipped after it.
            if (parameters.IconPosition < 0)
            {
                return;
            }
            var entity = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
            if (entity != null)
            {
                _gameEnvironment.ReelEngine.SetVisible(entity, visible);
            }
        }

        private void HideOtherIconsOnReel(int reelNumber, int lineCount, int wildPosition, IReadOnlyList<int> reelIcons, bool visible)
        {
            // Rows run from 0 to lineCount - 1, so reelIcons needs at least lineCount entries.
            for (int lineNumber = 0; lineNumber < lineCount; lineNumber++)
            {
                if (lineNumber == wildPosition)
                {
                    continue;
                }
                // Builds parameters with the icon id from the response and animation number 0,
                // only to reuse the position check and entity lookup.
                var reelParameters = new ReelActivatorParameters(reelNumber, lineNumber, reelIcons[lineNumber], 0);
                HideIconsUnderWild(reelParameters, visible);
            }
        }
    }
}
