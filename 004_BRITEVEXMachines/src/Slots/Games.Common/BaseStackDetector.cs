/*
 * Shared helpers for finding stacked icon blocks on the reels. View reels are flattened into
 * IconInfo records, which are ordered by their row-major ordinal so that list index and ordinal
 * match. Rectangular subgroups are then sliced out of this list, and the lead icon of a block is
 * chosen with wilds standing in for any symbol. Win-line icons around a stack are collected
 * separately. WinLinesIconCollection must be filled by a derived class before any method that
 * checks win-line membership is called.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public abstract class BaseStackDetector
    {
        /// <summary>
        /// Returned whenever no single lead icon can be chosen.
        /// </summary>
        protected const int EmptyIconId = -1;

        protected Size MinStackSize;
        protected Size ReelAreaSize;
        protected IList<int> WildIconIds;
        /// <summary>
        /// Holds the ordinals of icons that lie on any win line. It is null until a derived class
        /// sets it.
        /// </summary>
        protected List<int> WinLinesIconCollection;

        protected BaseStackDetector (Size minStackSize, Size reelAreaSize, IList<int> wildIconIds)
        {
            MinStackSize = minStackSize;
            ReelAreaSize = reelAreaSize;
            WildIconIds = wildIconIds;
        }

        /// <summary>
        /// viewReels is indexed [reel][row], and the ordinal is row * reelCount + reel. With 5
        /// reels, row 1 on reel 2 gives ordinal 7. After sorting, list index equals ordinal only
        /// when every reel has the same row count.
        /// </summary>
        protected List<IconInfo> ConvertViewReelsToPlainList (List<List<int>> viewReels)
        {
            var reelsList = new List<IconInfo> ();

            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    reelsList.Add (new IconInfo
                    {
                        IconId = viewReels[i][j],
                        ReelId = i,
                        RowId = j,
                        OrdinalNumber =  j * viewReels.Count + i
                    });
                }
            }

            // The sort turns reel-major insertion into row-major order, and SelectIconSubgroup and
            // GetIconIdForStackedWild depend on that order.
            reelsList = reelsList.OrderBy (p => p.OrdinalNumber).ToList ();
            return reelsList;
        }

        /// <summary>
        /// Copies subGroupSize.Height rows of subGroupSize.Width items, starting at position.X +
        /// row * ReelAreaSize.Width. With width 5, position (1,0) and size 2x2, it takes indexes
        /// 1–2 and 6–7. GetRange throws if the block runs past the list.
        /// </summary>
        protected List<IconInfo> SelectIconSubgroup (List<IconInfo> sourceList, Point position, Size subGroupSize)
        {
            var result = new List<IconInfo> ();

            for (var i = position.Y; i < position.Y + subGroupSize.Height; i++)
            {
                result.AddRange (sourceList.GetRange (position.X + i * ReelAreaSize.Width, subGroupSize.Width));
            }

            return result;
        }

        /// <summary>
        /// Examples: {3,3} gives 3; {wild,wild} gives that wild; {3,wild} gives 3; {3,4,wild} gives
        /// -1. With two different wild ids and nothing else, the first configured wild is returned.
        /// </summary>
        protected virtual int GetSuperStackIconId (List<IconInfo> iconsList)
        {
            if (iconsList == null || !iconsList.Any ())
            {
                return EmptyIconId;
            }

            var listItems = iconsList.Select (p => p.IconId).Distinct ().ToList ();

            if (listItems.Count == 1)
            {
                return listItems[0];
            }


            var itemsColection = listItems.Except (WildIconIds).ToList ();

            switch (itemsColection.Count)
            {
                case 0:
                    return GetWildIcon ();
                case 1:
                    return itemsColection[0];
                default:
                    return EmptyIconId;
            }
        }

        /// <summary>
        /// This is true for an empty stack, since All holds vacuously.
        /// </summary>
        protected virtual bool WinLinesContainStackIcons (IEnumerable<IconInfo> stack)
        {
            return stack.All (p => IsWinLineIcon (p.OrdinalNumber));
        }

        protected bool IsWinLineIcon (int drawId)
        {
            return WinLinesIconCollection.Contains (drawId);
        }

        protected bool IsWild (int iconId)
        {
            return WildIconIds.Contains (iconId);
        }

        /// <summary>
        /// viewReels must be the ordinal-ordered plain list, because icon indexes are used directly
        /// as list positions. Max throws on an empty winLines list.
        /// </summary>
        protected int GetIconIdForStackedWild (List<Line> winLines, List<IconInfo> viewReels)
        {
            var result = GetWildIcon ();
            var maxWinAmount = winLines.Max (p => p.WinAmount);

            // choose first win line with max win amount and max matches for selecting other icon than a wild
            var firstLine = winLines.Where (p => p.WinAmount == maxWinAmount).OrderByDescending (p => p.IconsIndexes.Count).First ();
            var notWildIcons = firstLine.IconsIndexes.Select (p => viewReels[p].IconId).Except (WildIconIds).ToList ();

            if (notWildIcons.Count > 0)
            {
                result = notWildIcons[0];
            }

            return result;
        }

        /// <summary>
        /// Keeps icons outside the stack that match the stack's icon or are wild and also sit on a
        /// win line.
        /// </summary>
        protected IEnumerable<IconInfo> GetAdditionalStackItems (IEnumerable<IconInfo> iconList, SuperStackDescription superStackDescription)
        {
            var additionalStackedItems = new List<IconInfo> ();
            var iconsListExcludeSuperStackIcons = iconList.Except (superStackDescription.StackIcons).ToList ();

            if (iconsListExcludeSuperStackIcons.Count > 0)
            {
                additionalStackedItems.AddRange (iconsListExcludeSuperStackIcons.Where (p => IconIsSurroundingForStack (p, superStackDescription)));
            }

            return additionalStackedItems;
        }

        /// <summary>
        /// Decides by icon id and win-line membership only. Distance from the stack is not checked.
        /// </summary>
        protected bool IconIsSurroundingForStack (IconInfo icon, SuperStackDescription superStackDescription)
        {
            return (icon.IconId == superStackDescription.IconId || IsWild (icon.IconId)) &&
                   IsWinLineIcon (icon.OrdinalNumber);
        }

        /// <summary>
        /// This throws if no wild ids were configured.
        /// </summary>
        protected virtual int GetWildIcon ()
        {
            return WildIconIds[0];
        }
    }
}
