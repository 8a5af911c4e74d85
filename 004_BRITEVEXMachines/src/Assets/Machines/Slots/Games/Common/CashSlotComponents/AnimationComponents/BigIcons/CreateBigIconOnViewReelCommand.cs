/*
 * Rewrites the view-reel grid so the reels spanned by the big icon hold the icon in their first
 * cell and -1 in every other cell. It then builds a parallel action that sets each of those cells'
 * draw id on the reel engine. Execute changes the passed lists in place, so callers hand in a
 * copy. Result stays null until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.BigIcons
{
    class CreateBigIconOnViewReelCommand : ICommandWithResult<AbstractIntervalAction>
    {
        readonly ReelEngine _reelEngine;
        readonly bool _needReplaceToRandomIcon;
        readonly List<List<int>> _viewReels;
        readonly CashSlotBigIconsContext _context;

        public CreateBigIconOnViewReelCommand(List<List<int>> viewReels, 
            ReelEngine reelEngine, 
            CashSlotBigIconsContext context, 
            bool needReplaceToRandomIcon)
        {
            _viewReels = viewReels;
            _reelEngine = reelEngine;
            _needReplaceToRandomIcon = needReplaceToRandomIcon;
            _context = context;
        }

        public AbstractIntervalAction Result { get; private set; }

        public void Execute()
        {
            PrepareViewBigIconOnViewReel(_viewReels);
            Result = GetRepliesIconOnBigIconAction();
        }

        void PrepareViewBigIconOnViewReel(List<List<int>> copyViewReels)
        {
            // With the random option, one of BigIconsIndexes is chosen. Otherwise the id is read
            // from the top cell of the first big-icon reel before the clearing loop wipes it.
            var iconDrawId = _needReplaceToRandomIcon
                ? _context.BigIconsIndexes[new System.Random().Next(0, _context.BigIconsIndexes.Length)] 
                : copyViewReels[_context.ReelsIdForBigIcon[0]][0];

            // The loop covers every reel from the first entry to the last entry inclusive,
            // whatever entries lie in between. For example, with ids {1, 3} and a height of 3,
            // reels 1, 2 and 3 each become [-1, -1, -1], and then reel 1's cell 0 gets the icon.
            for (int reelIndex = _context.ReelsIdForBigIcon[0]; reelIndex <= _context.ReelsIdForBigIcon.Last(); reelIndex++)
            {
                copyViewReels[reelIndex].Clear();
                // Each reel's list is resized to exactly BigIconSize.Height, and any cells beyond
                // that are dropped.
                copyViewReels[reelIndex].AddRange(Enumerable.Repeat(-1, _context.BigIconSize.Height));
            }

            copyViewReels[_context.ReelsIdForBigIcon[0]][0] = iconDrawId;
        }

        AbstractIntervalAction GetRepliesIconOnBigIconAction()
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            for (int reelIndex = _context.ReelsIdForBigIcon[0]; reelIndex <= _context.ReelsIdForBigIcon.Last(); reelIndex++)
            {
                for (int cellIndex = 0; cellIndex < _context.BigIconSize.Height; cellIndex++)
                {
                    // _viewReels is the same list object that Execute passed to the preparation
                    // step, so these ids are the prepared ones: the icon at the first cell of the
                    // first big-icon reel and -1 everywhere else.
                    actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine, 
                        _viewReels[reelIndex][cellIndex], 
                        reelIndex, 
                        cellIndex, 
                        true));
                }
            }

            return actionBuilder.Build();
        }
    }
}
