/*
 * Finds which visible icons of a spin response are sticky by matching their positions against the
 * response's restored icon indexes. Update records the previous response's sticky positions
 * through GetStickyIconsCommand, and NewStickyIcons compares the two sets. Before Update,
 * PreviousStickyIcons falls back to the current sticky set, so no icon counts as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using  BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class StickyIconsModel : IStickyIconsModel
    {
        private readonly SpinResponseEx _spinResponseEx;
        private List<int> _previousRestoredIconsIndexes;

        private IReadOnlyList<ReelLinePositionIconInfo> AllVisibleIcons
        {
            get { return _spinResponseEx.Icons; }
        }

        public StickyIconsModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
        }

        public void Update(SpinResponseEx previousSpinResponseEx)
        {
            // Replaces the stored positions on each call, so the model always compares against the
            // last response passed in.
            _previousRestoredIconsIndexes = new GetStickyIconsCommand(previousSpinResponseEx).GetCommandResult().ToList();
        }

        public bool IsNewStickyIcon(ReelLinePositionIconInfo icon)
        {
            return NewStickyIcons.Any(iconSource => iconSource.Equals(icon));
        }

        public bool IsStickyIcon(ReelLinePositionIconInfo icon)
        {
            return StickyIcons != null && StickyIcons.Any(iconSource => iconSource.Equals(icon));
        }

        public bool IsCurrentStickyIcon(ReelLinePositionIconInfo icon)
        {
            return PreviousStickyIcons.Any(iconSource => iconSource.Equals(icon));
        }

        public bool HasStickyIcons
        {
            get { return StickyIcons != null && StickyIcons.Any(); }
        }

        public IEnumerable<ReelLinePositionIconInfo> StickyIcons
        {
            get
            {
                // Lazy: the restored indexes are converted to ints again for each icon on every
                // enumeration. Null indexes give an empty set.
                return AllVisibleIcons.Where(
                    iconSource =>
                        _spinResponseEx.RestoredIconsIndexes != null &&
                        _spinResponseEx.RestoredIconsIndexes.Select<object, int>(Convert.ToInt32).IndexOf(iconSource.Position) != -1
                    );
            }
        }

        public IEnumerable<ReelLinePositionIconInfo> PreviousStickyIcons
        {
            get
            {
                // Compares by position only, so an icon counts as previously sticky whenever its
                // cell held a sticky icon in the previous response.
                return _previousRestoredIconsIndexes != null
                    ? AllVisibleIcons.Where(iconSource => _previousRestoredIconsIndexes.IndexOf(iconSource.Position) != -1)
                    : StickyIcons;
            }
        }

        public IEnumerable<ReelLinePositionIconInfo> NewStickyIcons
        {
            // Example: sticky icons at positions 3 and 7 with previous sticky icons at 3 give only
            // the icon at 7. PreviousStickyIcons is re-enumerated for every icon checked.
            get { return StickyIcons.Where(iconSource => PreviousStickyIcons.IndexOf(iconSource.Equals) == -1); }
        }

        public IEnumerable<ReelLinePositionIconInfo> GetStickyIconsByGameField(int gameFieldIndex)
        {
            return new List<ReelLinePositionIconInfo>();
        }

        public bool IsAllStickyIconsOnGameField(int gameFieldIndex)
        {
            return true;
        }

        public bool IsAllStickyIconsOnGameFields(IEnumerable<int> gameFieldIndexes)
        {
            return gameFieldIndexes.All(IsAllStickyIconsOnGameField);
        }

        public IReadOnlyList<ReelLinePositionIconInfo> GetStickyIconsInWinLines()
        {
            // Passes a materialized list of the current sticky icons and gets back those that sit
            // in the response's win lines.
            return _spinResponseEx.WinLines.GetUniqueIconsInWinLines(StickyIcons.ToList());
        }
    }
}
