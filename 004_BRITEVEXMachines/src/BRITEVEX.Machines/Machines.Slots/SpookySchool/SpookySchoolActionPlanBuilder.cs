/*
 * Builds the timed action plan that plays a spin's win presentation when scatters are involved.
 * BuildScatterLineAnimation splits the win lines into two batches: regular paylines first, then
 * the cells of one scatter win. It runs their drawing and blinking in parallel with the line
 * sound. StartLineAnimations turns those batches into a sequence. It draws and blinks the
 * paylines, fires each scatter symbol's animation and blinks the scatter cells for as long as the
 * longest scatter animation. It then clears them and starts the scatter minigame through the
 * shared minigame component.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolActionPlanBuilder : BonusBlinkActionBlanBuilder
    {
        /// <summary>
        /// Compared with IconIndex.DrawableIndex in StartLineAnimations; only batch icons with this
        /// drawable index get their symbol animation fired.
        /// </summary>
        private const int ScatterIconIndex = 1;

        private readonly ReelEngine _engine;
        /// <summary>
        /// Its StartMiniGameActions is queued as the last step of the plan StartLineAnimations
        /// builds.
        /// </summary>
        private readonly SpookySchoolScatterMinigameComponent _minigameComponent;

        public SpookySchoolActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator,
            SpookySchoolScatterMinigameComponent minigameComponent)
            : base(
                engine,
                lineModel,
                lineRenderer,
                animationName,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                scatterIcons,
                wildEnumerator)
        {
            _engine = engine;
            _minigameComponent = minigameComponent;
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            var result = new AnimationLinesData();
            var curBatch = new AnimationLinesDataItem();

            var regularLines = winLines.Where(p => p.LineIndex != 0);
            foreach (var line in regularLines)
            {
                curBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

            // Picks only the first line-0 win whose first cell holds a scatter icon, or null if
            // there is none. Cells are flattened reel-fastest: with 5 reels, index 7 is reel 7 % 5
            // = 2, row 7 / 5 = 1.
            var scatterLines = winLines.FirstOrDefault(
                p =>
                    p.LineIndex == 0
                    && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));

            // True when there are no payline wins; read before the batch variable is reused below.
            var isFirstBatch = curBatch.LinesBatch.Count == 0;
            // The payline batch is added even when empty, so index 0 of result holds paylines and
            // scatter data sits at index 1, which StartLineAnimations relies on.
            result.Add(curBatch);

            curBatch = new AnimationLinesDataItem();

            // Each scatter cell becomes a yellow outline line plus an animated icon entry carrying
            // its reel, row and symbol.
            if (scatterLines?.IconsIndexes != null)
            {
                foreach (var scatterLine in scatterLines.IconsIndexes)
                {
                    curBatch.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(scatterLine).Line));
                    var reel = scatterLine % reelCount;
                    var row = scatterLine / reelCount;
                    var icon = viewReels[reel][row];
                    curBatch.IconsBatch.Add(new IconIndex(reel, row, icon, true));
                }
            }

            result.Add(curBatch);

            var sequence = new List<AbstractIntervalAction>();
            
            // With no payline wins, the start-spin sound is stopped before the presentation
            // begins.
            if (isFirstBatch)
            {
                sequence.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }

            // Line drawing and line sound run side by side, both timed by the spin config's blink
            // duration and iteration count.
            sequence.Add(
                new ParallelAction(
                    StartLineAnimations(engine, lineRenderer, result, animationName, config.BlinkDuration, config.BlinkIterations),
                    RegularWildActionPlans.Sounds.StartLineSound(
                        engine,
                        result,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        sounds,
                        WildIcons,
                        false)));
            
            return new SequenceAction(sequence);
        }

        /// <summary>
        /// Expects animationData[0] to hold the payline batch and later entries the scatter
        /// batches, as BuildScatterLineAnimation lays them out.
        /// </summary>
        private AbstractIntervalAction StartLineAnimations(
            ReelEngine engine,
            IReelsLinesObject renderer,
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations)
        {
            float maxDuration = 0;
            var lineBlink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);

            var baseAnimations = new List<AbstractIntervalAction>();
            // maxDuration is still 0 here, so paylines get the plain blink, and an empty payline
            // batch adds nothing.
            if (animationData[0].LinesBatch.Count > 0)
            {
                baseAnimations.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                baseAnimations.Add(maxDuration > 0 ? new TimedAction(lineBlink, maxDuration) : lineBlink);
            }

            for (var i = 1; i < animationData.Count; i++)
            {
                maxDuration = 0;
                var anims = new List<AbstractIntervalAction>();
                foreach (var icon in animationData[i].IconsBatch)
                {
                    if (icon.IsAnimated && icon.DrawableIndex == ScatterIconIndex)
                    {
                        var symbol = _engine.IconModel.Icon(icon.Reel, 1, true);
                        if (symbol.Components.All.Count > 0)
                        {
                            SceneObject scatter = symbol.Components.All[0] as SceneObject;

                            if (scatter != null)
                            {
                                // Posted at once while the plan is built, returning the symbol to
                                // its default state before the anim_0 duration is read. The anim_0
                                // event itself is deferred into a FuncAction that fires when the
                                // sequence reaches it.
                                scatter.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
                                var state = scatter.StateMachine.FindStateById<State>(FastString.Make("anim_0"));
                                // The batch blink lasts as long as the longest anim_0 enter
                                // action: scatters of 1.2 and 2.0 seconds give 2.0.
                                if (state?.EnterAction != null && state.EnterAction.Duration > maxDuration)
                                {
                                    maxDuration = state.EnterAction.Duration;
                                }

                                anims.Add(
                                    new FuncAction(
                                        () => { scatter.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("anim_0"))); },
                                        true));
                            }
                        }
                    }
                }

                // Order per batch: fire the scatter animations, draw the batch lines, blink, then
                // clear, so the next batch starts from an empty renderer.
                baseAnimations.Add(new ParallelAction(anims));
                baseAnimations.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                baseAnimations.Add(maxDuration > 0 ? new TimedAction(lineBlink, maxDuration) : lineBlink);
                baseAnimations.Add(ActionPlans.Line.ClearLines(renderer));
            }

            // Queued after every batch, so the minigame starts only once the scatter presentation
            // has played.
            baseAnimations.Add(new FuncAction(() => { _minigameComponent.StartMiniGameActions(); }, true));

            return baseAnimations.Count > 0 ? new SequenceAction(baseAnimations) : new EmptyAction();
        }
    }
}
