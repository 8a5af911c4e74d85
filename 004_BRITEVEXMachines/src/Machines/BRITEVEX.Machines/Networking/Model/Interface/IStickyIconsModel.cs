/*
 * Sticky icon sets of a response, held as ReelLinePositionIconInfo items: current, previous and
 * newly added collections, with a per-icon membership test for each. The game field queries filter
 * icons by one field index, or test whether all sticky icons lie on one field or on a set of
 * fields.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface IStickyIconsModel
    {
        bool IsNewStickyIcon(ReelLinePositionIconInfo icon);

        bool IsStickyIcon(ReelLinePositionIconInfo icon);

        bool IsCurrentStickyIcon(ReelLinePositionIconInfo icon);

        bool HasStickyIcons { get; }

        IEnumerable<ReelLinePositionIconInfo> StickyIcons { get; }

        IEnumerable<ReelLinePositionIconInfo> PreviousStickyIcons { get; }

        IEnumerable<ReelLinePositionIconInfo> NewStickyIcons { get; }

        IEnumerable<ReelLinePositionIconInfo> GetStickyIconsByGameField(int gameFieldIndex);

        bool IsAllStickyIconsOnGameField(int gameFieldIndex);

        bool IsAllStickyIconsOnGameFields(IEnumerable<int> gameFieldIndexes);
    }
}
