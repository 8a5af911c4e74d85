/*
 * Builds the icons scene object for this game with a draw-order comparer that combines two rules
 * through CompositeComparer. The first rule places sticky respin icons relative to all others.
 * Sticky ids are the values of AliceReturnConstants.RespinStickyMap. The second rule places bonus
 * icons, the complex indexes of the symbols with Index 1 and 14, relative to all others. Within a
 * group, icons are ordered by Y position ascending.
 */
using System;
using System.Linq;
using Evtero;

using ReelsEngine.Symbols;
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    public class AliceReturnIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public AliceReturnIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new AliceReturnStickyIconsComparer(),
                    new AliceReturnBonusIconsComparer(
                        Params.Symbols.First(s => s.Index == 1).ComplexIndex,
                        Params.Symbols.First(s => s.Index == 14).ComplexIndex))
            };
        }

        private class AliceReturnStickyIconsComparer : IComparer<IconsInfo>
        {
            private readonly int[] _stickyIndices = AliceReturnConstants.RespinStickyMap.Values.ToArray();

            public int Compare(IconsInfo a, IconsInfo b)
            {
                bool isStickyA = Array.Exists(_stickyIndices, i => i == a.Id);
                bool isStickyB = Array.Exists(_stickyIndices, i => i == b.Id);
                // Two non-sticky icons return 0, a tie at this level. Two sticky icons are ordered
                // by Y.
                if (isStickyA == isStickyB)
                {
                    if (!isStickyA)
                    {
                        return 0;
                    }
                    return a.Position.Y.CompareTo(b.Position.Y);
                }
                // Mixed pair: the non-sticky icon sorts before the sticky one.
                if (!isStickyA)
                {
                    return -1;
                }
                return 1;
            }
        }

        private class AliceReturnBonusIconsComparer : IComparer<IconsInfo>
        {
            private readonly int _bonusComplexIndex;
            private readonly int _fsBonusComplexIndex;

            public AliceReturnBonusIconsComparer(int bonusComplexIndex, int fsBonusComplexIndex)
            {
                _bonusComplexIndex = bonusComplexIndex;
                _fsBonusComplexIndex = fsBonusComplexIndex;
            }

            public int Compare(IconsInfo a, IconsInfo b)
            {
                // An icon counts as bonus if its Id matches either of the two complex indexes.
                bool isBonusA = a.Id == _bonusComplexIndex || a.Id == _fsBonusComplexIndex;
                bool isBonusB = b.Id == _bonusComplexIndex || b.Id == _fsBonusComplexIndex;
                // Unlike the sticky comparer, non-bonus pairs are also ordered by Y. Only icons
                // with the same Y tie here.
                if (isBonusA == isBonusB)
                {
                    return a.Position.Y.CompareTo(b.Position.Y);
                }
                if (!isBonusA)
                {
                    return -1;
                }
                return 1;
            }
        }
    }
}
