/*
 * Action plan builder for this game that behaves like RegularWildActionPlanBuilder, but also
 * treats icon 12 as a bonus icon.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
    internal class CloversBellsActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public CloversBellsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            // Added after the base constructor has run, so it is appended to whatever bonus icons
            // the base class already put in the list.
            _bonusIcons.Add(12);
        }
    }
}
