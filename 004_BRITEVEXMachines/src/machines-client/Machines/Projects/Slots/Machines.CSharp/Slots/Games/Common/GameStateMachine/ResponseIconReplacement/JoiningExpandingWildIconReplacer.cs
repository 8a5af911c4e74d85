/*
 * Paints joined expanding-wild stacks onto the view grid. It does this only when at least one
 * allowed game field will be active for this response. The stacks come from one of two commands. A
 * response with combinations uses the combination-based command, and otherwise the win-line
 * command is used. Every position in a stack gets the icon id configured for that stack's length.
 * Positions are mapped to cells through their linear Position, using the reel count as the column
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class JoiningExpandingWildIconReplacer : IIconReplacer
    {
        private readonly Dictionary<int, int> _expandingWildFeatureConfig;
        private readonly int _simpleWildIconId;
        private readonly int[] _allowedGameFields;

        public JoiningExpandingWildIconReplacer(int simpleWildIconId, Dictionary<int, int> expandingWildFeatureConfig, int[] allowedGameFields)
        {
            _expandingWildFeatureConfig = expandingWildFeatureConfig;
            _simpleWildIconId = simpleWildIconId;
            _allowedGameFields = allowedGameFields;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;
            // Count(...) > 0 asks WillBeActiveGameField for every allowed field before deciding,
            // instead of stopping at the first match.
            var willBeActiveGameField = _allowedGameFields.Count(fieldIndex => iconReplaceContext.EngineSwitcher.WillBeActiveGameField(fieldIndex, iconReplaceContext.SpinResponse)) > 0;
            // This evaluates to ViewReels.Count in both branches, which is 0 when there are no
            // reels.
            var columnsCount = iconReplaceContext.ViewReels.Any() ? iconReplaceContext.ViewReels.Count : 0;

            if (willBeActiveGameField)
            {
                var stacks = GetStacks(iconReplaceContext.SpinResponse);

                foreach (var expandingWildFeatureStack in stacks)
                {
                    foreach (var icon in expandingWildFeatureStack)
                    {
                        // The icon id is looked up by stack size, so every possible stack length
                        // needs a config key or a KeyNotFoundException is thrown. Example: with
                        // config {2: 50, 3: 51}, each cell of a three-icon stack becomes 51.
                        iconReplaceContext.ViewReels[GetColumnIndex(icon, columnsCount)][GetRowIndex(icon, columnsCount)] = _expandingWildFeatureConfig[expandingWildFeatureStack.Count];
                        hasChanges = true;
                    }
                }
            }
            return hasChanges;
        }

        /// <summary>
        /// Picks the command from Combination.HasCombination and returns its result: a list of
        /// stacks, each a list of icon positions.
        /// </summary>
        private List<List<ReelLinePositionIconInfo>> GetStacks(SpinResponseEx spinResponse)
        {
            if (spinResponse.Combination.HasCombination)
            {
                return
                    new JoiningExpandingWildWithCombinationsCommand(spinResponse.Icons,
                        spinResponse.Combination.GetAll(),
                        _simpleWildIconId).GetCommandResult();
            }

            return new JoiningExpandingWildCommand(spinResponse.Icons, spinResponse.WinLines,
                    _simpleWildIconId).GetCommandResult();
        }

        private int GetRowIndex(ReelLinePositionIconInfo icon, int columnsCount)
        {
            // Without a column count, the icon's own LineIndex is used instead of deriving the row
            // from the linear Position.
            if (columnsCount == 0)
            {
                return icon.LineIndex;
            }

            return LinearMatrixUtils.LinearToRowIndex(icon.Position, columnsCount);
        }

        private int GetColumnIndex(ReelLinePositionIconInfo icon, int columnsCount)
        {
            if (columnsCount == 0)
            {
                // Without a column count, the icon's own ReelIndex is used instead of deriving the
                // column from the linear Position.
                return icon.ReelIndex;
            }

            return LinearMatrixUtils.LinearToColumnIndex(icon.Position, columnsCount);
        }
    }
}
