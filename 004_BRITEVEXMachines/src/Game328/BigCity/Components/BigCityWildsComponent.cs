/*
 * Adds a wild-icon animation on top of the all-lines blink outside regular slot state. It collects
 * the stopped reel entities of wild icons on win lines, swaps some wild ids through a replacement
 * table, plays their animation for one length of the last wild icon's animation, and repeats the
 * blink over the same span.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Components;
using Evtero.BaseGame;
using Evtero.Scene;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityWildsComponent : SlotComponentBase
    {
        /// <summary>
        /// Pairs of icon id to replace and id to use instead, filled in OnStart; the first matching
        /// pair wins.
        /// </summary>
        readonly List<Tuple<int, int>> _replacedWildsIndexes = new List<Tuple<int, int>>();
        private float _duration;

        protected override void OnStart()
        {
            _replacedWildsIndexes.Add(new Tuple<int, int>(15, 21));
            _replacedWildsIndexes.Add(new Tuple<int, int>(16, 22));

            var iconSceneObject = GameEnvironment.IconModel.Icon(0, Params.WildIcons.Last());
            // Length of the last wild icon's unnamed animation; both the wild playback and the
            // blink repeat are limited to it.
            _duration = iconSceneObject.Actions[string.Empty].Duration;
        }

        public AbstractIntervalAction GetAnimation(List<List<int>> viewReels, IEnumerable<Line> winLines, AbstractIntervalAction allLinesBlink)
        {
            if (GameEnvironment.SlotState.State == SlotState.Regular)
                return allLinesBlink;

            var entities = GetWildsEntities(viewReels, winLines);

            if (entities.Count <= 0) return allLinesBlink;

            var sequenceAction = new SequenceAction(
                new FuncAction(() =>
                {
                    foreach (var entity in entities)
                        GameEnvironment.ReelEngine.StartAnimation(entity, string.Empty);
                }),
                new EmptyAction { Duration = _duration },
                new FuncAction(() =>
                {
                    foreach (var entity in entities)
                        GameEnvironment.ReelEngine.StopAnimation(entity, string.Empty);
                }));

            var repeatAction = new RepeatAction(allLinesBlink);

            // Three parallel branches: start wild animations, wait, stop them; repeat the blink;
            // and after the same wait end the repeat, so the whole action lasts about _duration.
            return new ParallelAction(
                sequenceAction,
                repeatAction,
                new SequenceAction(new EmptyAction { Duration = _duration }, new FuncAction(repeatAction.End))
                );
        }
        

        private List<Entity> GetWildsEntities(List<List<int>> viewReels, IEnumerable<Line> winLines)
        {
            var list = new List<Entity>();

            foreach (var line in winLines)
            {
                foreach (var index in line.IconsIndexes)
                {
                    // Line indexes run row by row: with 5 columns, index 7 gives column 2 and row
                    // 1, and viewReels is indexed column first.
                    var column = index % Params.SlotColumns;
                    var row = index / Params.SlotColumns;

                    var iconIndex = viewReels[column][row];

                    if (Params.WildIcons.Contains(iconIndex))
                    {
                        var entity = GameEnvironment.ReelEngine.GetStopedEntity(column, row);

                        foreach (var indexes in _replacedWildsIndexes)
                        {
                            if (iconIndex == indexes.Item1)
                            {
                                iconIndex = indexes.Item2;
                                // Records the replacement id on the entity under the
                                // drawable-index component.
                                entity.AddComponent(ComponentNames.DrawableIndex, iconIndex);
                                break;
                            }
                        }

                        // A wild on several win lines is added once.
                        if (!list.Contains(entity)) list.Add(entity);
                    }
                }
            }

            return list;
        }
    }
}
