using System;
using Evtero;
using Evtero.Ext;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement
{
    /// <summary>
    /// Replace icons entities on upper reels.
    /// The upper reels are reels without icons in the view space
    /// but their state in the view space whould be updated after reels spin to show a new random icons.
    /// </summary>
    internal class ReplaceIconsEntitiesOnUpperReelsCommand : ICommand
    {
        private readonly ReelEngine _reelEngine;
        private readonly Random _random;
        private readonly Size _iconSize;
        private readonly int[] _reels;
        private readonly int[] _icons;

        public ReplaceIconsEntitiesOnUpperReelsCommand(ReelEngine reelEngine, Random random, Size iconSize, int[] reels, int[] icons)
        {
            _reelEngine = reelEngine;
            _random = random;
            _iconSize = iconSize;
            _reels = reels;
            _icons = icons;
        }

        public void Execute()
        {
            var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var width = 0;
            Entity entity;

            for (var reelIndex = _reels.Length - 1; reelIndex >= 0; reelIndex--)
            {
                width++;

                for (var line = -1; _reelEngine.EntityCache.TryGetEntity(_reels[reelIndex], line, out entity); line--)
                {
                    var iconIndex = IsHeadIcon(line, width) ? _icons[_random.Next(_icons.Length)] : -1;
                    entity.TrySetEntityIndex(drawableIndex, iconIndex);
                }
            }
        }

        private bool IsHeadIcon(int line, int width)
        {
            return line % _iconSize.Height == 0 && width % _iconSize.Width == 0;
        }
    }
}
