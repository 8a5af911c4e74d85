/*
 * Builds the action plan that stops an anticipated spin. It keeps everything else from
 * RegularWildActionPlanBuilder and forwards all constructor arguments to it unchanged.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Sound;
using ISpinConfig = ReelsEngine.BaseGame.Config.ISpinConfig;

namespace BRITEVEX.Machines.Slots.Games.Game27
{
    class WackyWeedsActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public WackyWeedsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, 
            IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, 
            IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, 
                featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// The reel stop, the fade of the start-spin sound and the anticipator-animation stop are
        /// placed in the list in that order. That list is then passed as a whole to a
        /// SequenceAction.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            var result = new List<AbstractIntervalAction>
            {
                Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds), 
                Sounds.FadeStop(sounds.GetStartSpinSound()),
                BuildStopAnticipatorAnimations(config),
            };

            return new SequenceAction(result, true);
        }
    }
}
