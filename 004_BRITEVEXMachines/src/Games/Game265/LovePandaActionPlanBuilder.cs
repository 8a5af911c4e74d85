/*
 * Works like the regular wild action plan builder, but also registers icon 1 as a bonus icon.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public LovePandaActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, 
            FastString animationName, IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) 
            :
                base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
                    featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            // Runs after the base constructor, so icon 1 is added to the bonus icon collection the
            // base has already set up.
            _bonusIcons.Add(1);
        }
    }
}
