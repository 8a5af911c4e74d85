/*
 * Reads a CommonResponse from a pick-one round and sorts the cells into (index, score) pairs: the
 * user's pick, bonus cells and the other cells. A score of zero at the pick means a loss, and a
 * negative score means a big win. In the last round, which is recognised only by there being
 * exactly five icons, the highest score also counts as a big win. Cells flagged in zIcons are
 * reported as bonus items and left out of the not-selected list.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Util;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;

namespace BRITEVEX.Machines.MiniGames.InfraMiniGame49
{
    class CashResponseWrapper
    {
        /// <summary>
        /// Any icon count other than five is treated as a regular round.
        /// </summary>
        private const int LastRoundValuesCount = 5;

        private readonly CommonResponse _response;

        public bool IsLastRound
        {
            get
            {
                return _response.icons.Length == LastRoundValuesCount;
            }
        }

        public CashResponseWrapper(CommonResponse response)
        {
            this._response = response;
        }

        public bool IsBigWin
        {
            get
            {
                // Example: icons {3, 7, 9, 2, 5} with userSelection 2 is a big win because 9 is
                // the maximum of a five-icon round; the same pick among four icons would not be.
                return _response.icons[_response.userSelection] < 0 
                    || (IsLastRound && 
                        _response.icons.Max() == _response.icons[_response.userSelection]);
            }
        }

        public bool IsLose
        {
            get
            {
                return _response.icons[_response.userSelection] == 0;
            }
        }
 
        public Tuple<int, int> SelectedItem
        {
            get 
            {
                var score = _response.icons[_response.userSelection];
                return new Tuple<int, int>(_response.userSelection, score);
            }
        }

        public IEnumerable<Tuple<int, int>> BigWinBonusItems
        {
            get
            {
                // Null or empty zIcons yields nothing; otherwise each position whose converted
                // zIcon is positive is paired with the icons score at that same index.
                if (_response.zIcons != null && _response.zIcons.Any())
                {
                    int index = 0;
                    foreach (var zIcon in _response.zIcons.Select(Convert.ToInt32))
                    {
                        if (zIcon > 0)
                            yield return new Tuple<int, int>(index, _response.icons[index]);
                        index++;
                    }
                }
            }
        }

        public IEnumerable<Tuple<int, int>> NotSelectedItems
        {
            get
            {
                if (IsLastRound)
                {
                    return GetNotSelectedItemsLastRound();
                }

                return GetNotSelectedItems();
            }
        }

        private IEnumerable<Tuple<int, int>> GetNotSelectedItems()
        {
            return _response.icons
                .Select((score, index) => new Tuple<int, int>(index, score))
                .Where(i => i.Item1 != _response.userSelection 
                         && BigWinBonusItems.All(b => b.Item1 != i.Item1));
        }

        private IEnumerable<Tuple<int, int>> GetNotSelectedItemsLastRound()
        {
            var bigWinValue = _response.icons.Max();

            return _response.icons
                .Select((score, index) => new Tuple<int, int>(index, score != bigWinValue ? score : -score))
                .Where(i => i.Item1 != _response.userSelection
                            && BigWinBonusItems.All(b => b.Item1 != i.Item1));
        }
    }
}
