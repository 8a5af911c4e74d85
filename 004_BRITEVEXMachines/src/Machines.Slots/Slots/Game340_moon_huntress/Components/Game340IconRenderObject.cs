using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public MoonHuntressIconRenderObjectComponent(Game game) : base(game)
        {
            this._game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(this._game, null)
                       {
                           IconDrawOrderComparer = new MoonHuntressIconComparer(Params.WildIcons)
                       };
        }

        // in default implementation draw order priority
        // for scatter and super symbol greater than wild
        // but in loki all wilds may be greater than scatter
        // im this case scatter symbol is fourth symbol
        // therefore draw order is help not good 
        // for this need use additional comparer
        private class MoonHuntressIconComparer : IComparer<IconsInfo>
        {
            private readonly List<int> _wildIcons;

            public MoonHuntressIconComparer(List<int> wildIcons)
            {
                this._wildIcons = wildIcons;
            }

            public int Compare(IconsInfo x, IconsInfo y)
            {
                bool xWild = x.Id == (int)SymbolIds.BonusId
                             || x.Id == (int)SymbolIds.SuperSymbolId
                             || this._wildIcons.Contains(x.Id);

                bool yWild = y.Id == (int)SymbolIds.BonusId
                             || y.Id == (int)SymbolIds.SuperSymbolId
                             || this._wildIcons.Contains(y.Id);

                if (xWild == yWild)
                {
                    return x.Position.Y.CompareTo(y.Position.Y);
                }

                return xWild ? 1 : -1;
            }
        }
    }
}
