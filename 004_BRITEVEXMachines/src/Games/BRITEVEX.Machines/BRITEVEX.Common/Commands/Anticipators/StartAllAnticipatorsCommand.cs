/*
 * Starts at most one anticipation animation per reel of a view matrix. Each reel is scanned from
 * its first line; every icon, mapped first if a mapping function was given, is looked up in
 * AnticipationIcons. The first icon whose matching AnticipationReels entry lists the current reel
 * triggers Start with that reel, a position from ReelsProbe and the icon, and the rest of that
 * reel is skipped.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Anticipators
{
    public class StartAllAnticipatorsCommand : ICommand
    {
        private readonly List<List<int>> _viewReels;
        private readonly IReelAnimationActivator _anticipatorActivator;
        private readonly IAnticipationConfig _anticipationConfig;
        /// <summary>
        /// Null unless given; when set, it turns each matrix value into the id used for the lookup
        /// and passed to Start.
        /// </summary>
        private readonly Func<int, int> _getMappedIconIndexFunc;

        /// <param name="viewReels">On this matrix the function is going to look for icons to start animation on</param>
        /// <param name="getMappedIconIndexFunc">Optional. If present the matrix element will be passed as an argument for this function and return value will be used for anticipation</param>
        public StartAllAnticipatorsCommand(List<List<int>> viewReels,
            IReelAnimationActivator anticipatorActivator,
            IAnticipationConfig anticipationConfig,
            Func<int, int> getMappedIconIndexFunc = null)
        {
            _viewReels = viewReels;
            _anticipatorActivator = anticipatorActivator;
            _anticipationConfig = anticipationConfig;
            _getMappedIconIndexFunc = getMappedIconIndexFunc;
        }

        public void Execute()
        {
            for (var i = 0; i < _viewReels.Count; ++i)
            {
                for (var j = 0; j < _viewReels[i].Count; j++)
                {
                    var icon = _viewReels[i][j];

                    if (_getMappedIconIndexFunc != null)
                    {
                        icon = _getMappedIconIndexFunc(icon);
                    }
                    
                    // AnticipationIcons and AnticipationReels are read as parallel arrays, the
                    // icon's index here selecting its list of allowed reels; with icons {7, 9} and
                    // reels {{2,3,4},{4}}, icon 9 on reel 3 is skipped and icon 9 on reel 4
                    // starts.
                    var anticipationIconIndex = Array.IndexOf(_anticipationConfig.AnticipationIcons, icon);

                    if (anticipationIconIndex <= -1 || Array.IndexOf(_anticipationConfig.AnticipationReels[anticipationIconIndex], i) <= -1)
                    {
                        continue;
                    }
                    
                    var activatorParameters =
                        new ReelActivatorParameters(i, ReelsProbe.GetIconPosition(i, j, _viewReels.Count), icon);

                    _anticipatorActivator.Start(activatorParameters);
                    // Ends the scan of this reel so a second anticipation icon further down the
                    // same reel does not start another animation.
                    break;
                }
            }
        }
    }
}
