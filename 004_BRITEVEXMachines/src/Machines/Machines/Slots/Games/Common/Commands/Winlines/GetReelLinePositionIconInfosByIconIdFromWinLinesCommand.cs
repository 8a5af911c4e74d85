/*
 * Selects the icons of a spin response whose id is in a given list and whose position lies on any
 * win line. The win-line positions come from running
 * GetIconPositionsFromWinLinesCombinationCommand over all combinations. Each icon in the response
 * is kept only if both its id and its position match. Result is null until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class GetReelLinePositionIconInfosByIconIdFromWinLinesCommand : ICommandWithResult<List<ReelLinePositionIconInfo>>
    {
        private List<ReelLinePositionIconInfo> _result;

        public List<ReelLinePositionIconInfo> Result
        {
            get
            {
                return _result;
            }
        }

        private readonly SpinResponseEx _currentResponse;
        private readonly List<int> _iconIds;

        public GetReelLinePositionIconInfosByIconIdFromWinLinesCommand(SpinResponseEx currentResponse, List<int> iconIds)
        {
            _currentResponse = currentResponse;
            _iconIds = iconIds;
        }

        public void Execute()
        {
            // This empty list is replaced just below by the query's new list, which is empty when
            // nothing matches.
            _result = new List<ReelLinePositionIconInfo>();
            var winLinesPositions = new GetIconPositionsFromWinLinesCombinationCommand(_currentResponse.Combination.GetAll()).GetCommandResult();

            // For example, with ids [5] and win positions [0, 6], an icon 5 at position 6 is kept
            // but one at position 2 is not.
            _result = _currentResponse.Icons.Where(
                icon =>
                    _iconIds.IndexOf(icon.IconId) > -1 &&
                    System.Array.IndexOf(winLinesPositions, icon.Position) > -1).ToList();
        }
    }
}
