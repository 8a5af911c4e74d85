/*
 * Plays an extra animation on long wild symbols that sit on winning line positions during free
 * spins, running it in parallel with the inherited free-spin line animation. The constructor
 * narrows the configured wild icons to those that also appear in the symbol list. When the plan is
 * built, BuildFreeSpinsWildAnimation resolves the win-line positions to reel and row pairs holding
 * one of those wilds. The returned action then starts the builder's animation on each matching
 * stopped entity when it runs.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.Config;
    using ReelsEngine.Lines;
    using ReelsEngine.ReelsSceneObjects;

    internal class PagodaBeautiesActionPlanBuilder : Common.RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Wild icon indices that also have a matching Symbol entry; only these get the extra
        /// free-spin animation.
        /// </summary>
        readonly List<int> _longWilds;

        public PagodaBeautiesActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, List<Symbol> symbols, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            // Keeps the order of wildIcons, so a wild with no Symbol whose Index equals it is
            // dropped. Duplicates in wildIcons are kept.
            _longWilds = wildIcons.Where(wild => symbols.Any(symbol => symbol.Index == wild)).ToList();
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Both animations start together, so the wild animation plays while the base line
            // animation runs.
            return
                new ParallelAction
                    (BuildFreeSpinsWildAnimation(winLines, viewReels),
                     base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds)
                     );
        }

        AbstractIntervalAction BuildFreeSpinsWildAnimation(IReadOnlyList<Line> winLines, IReadOnlyList<List<int>> viewReels)
        {
            // Collects each position once, even when several win lines share it, so no entity is
            // animated twice per spin.
            var positions = new List<int>();
            foreach(var line in winLines)
            {
                foreach (var position in line.IconsIndexes)
                {
                    if (!positions.Contains(position))
                    {
                        positions.Add(position);
                    }
                }
            }

            var wildPositions = new List<Tuple<int, int>>();

            foreach(var pos in positions)
            {
                // Positions are numbered row by row across reels. With 5 reels, position 7 gives
                // reel 7 % 5 = 2 and row 7 / 5 = 1.
                var reelNum = pos%viewReels.Count;
                var iconNum = pos/viewReels.Count;
                var symbol = viewReels[reelNum][iconNum];

                if (_longWilds.Contains(symbol))
                {
                    wildPositions.Add(new Tuple<int, int>(reelNum, iconNum));
                }
            }

            // The symbol lookups happen when the plan is built, but the entity lookup is deferred
            // until the action runs. A null entity at that point is skipped.
            return new FuncAction(() =>
                {
                    Evtero.Entities.Entity entity;

                    foreach (var pos in wildPositions)
                    {
                        entity = engine.GetStopedEntity(pos.Item1, pos.Item2);
                        if (entity != null)
                        {
                            engine.StartAnimation(entity, animationName);
                        }
                    }
                });
        }
    }
}
