/*
 * Groups linear icon positions by the icon id shown there, giving a list of icon id to icon index
 * pairs in order of first appearance. ReelsProbe.GetReelLine turns each position into a reel and a
 * line using the reel count, and the icon id is read from the view reels.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class CollectCustomWinlineIconsCommand : ICommandWithResult<List<KeyValuePair<int, List<IconIndex>>>>
    {
        private readonly int[] _iconPositions;
        private readonly List<List<int>> _viewReels;

        public CollectCustomWinlineIconsCommand(int[] iconPositions, List<List<int>> viewReels)
        {
            _iconPositions = iconPositions;
            _viewReels = viewReels;
        }

        public void Execute()
        {
            Result = new List<KeyValuePair<int, List<IconIndex>>>();
            for (int i = 0; i < _iconPositions.Length; i++)
            {
                Point reelIndexes = ReelsProbe.GetReelLine(_iconPositions[i], _viewReels.Count);

                var iconIndex = _viewReels[reelIndexes.X][reelIndexes.Y];

                IconIndex iconToAction = new IconIndex(reelIndexes.X, reelIndexes.Y, iconIndex, true);
                // A linear search keeps the first-seen order; for example, positions showing ids
                // 7, 3, 7 give 7 with two icons, then 3 with one. A position listed twice is added
                // twice.
                int lastPair = Result.FindIndex(pair => pair.Key == iconIndex);

                if (lastPair > -1)
                {
                    Result[lastPair].Value.Add(iconToAction);
                }
                else
                {
                    Result.Add(new KeyValuePair<int, List<IconIndex>>(iconIndex, new List<IconIndex>() { iconToAction }));
                }
            }
        }

        public List<KeyValuePair<int, List<IconIndex>>> Result { get; private set; }
    }
}
