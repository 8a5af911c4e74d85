/*
 * Builds the Nashville Nights stop plan for anticipated spins by delegating reel stopping and
 * anticipation to NashvilleNightsActionPlans.AnticipationSpinStop, then fading out the start-spin
 * sound. All constructor arguments pass unchanged to BigVideoActionPlanBuilder, and the override
 * reads the engine and anticipatorActivator that the base class keeps.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.Config.Common;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Game301
{
    /// <summary>
    /// Only the anticipated-spin stop is overridden; every other plan comes from
    /// BigVideoActionPlanBuilder.
    /// </summary>
    internal class NashvilleNightsBigVideoActionPlanBuilder : BigVideoActionPlanBuilder
    {
        public NashvilleNightsBigVideoActionPlanBuilder(ReelEngine engine,
                                                        ILineModel lineModel,
                                                        IReelsLinesObject lineRenderer,
                                                        FastString animationName,
                                                        IReelAnimationActivator anticipatorActivator,
                                                        IReelAnimationActivator wildActivator,
                                                        IReelAnimationActivator featureActivator,
                                                        List<int> wildIcons,
                                                        List<int> scatterIcons,
                                                        IWildEnumerator wildEnumerator,
                                                        IReelAnimationActivator bigVideoActivator,
                                                        SlotParams slotParams,
                                                        IIconModel iconModel)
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
                wildEnumerator,
                bigVideoActivator,
                slotParams,
                iconModel)
        {
        }

        /// <summary>
        /// The returned sequence is only built here, so the fade starts after the anticipation
        /// plan's last step, and that plan already waits for the final reel to stop.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
                                                                            IAnticipationConfig config,
                                                                            ISpinConfig spinConfig,
                                                                            IReelSoundModel sounds)
        {
            // Running the fade after the stop plan keeps the start-spin sound playing until the
            // last reel has stopped.
            return new SequenceAction(new List<AbstractIntervalAction>
            {
                NashvilleNightsActionPlans.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            });
        }
    }
}
